/*
 * Reply body of the notice list request, deserialised into NoticeList.
 */
using System.Collections.Generic;

namespace BBTCore
{
    /// <summary>
    /// お知らせ一覧APIの応答
    /// </summary>
    public class NoticeContentJson
    {
        public List<NoticeListItemJson> NoticeList { get; set; }
    }
}
