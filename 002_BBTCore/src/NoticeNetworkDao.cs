/*
 * Fetches the notice list with a GET request. The headers are built from the caller's client token
 * and platform kind.
 */
using System.Net.Http;

namespace BBTCore
{
    /// <summary>
    /// お知らせ一覧API
    /// </summary>
    public class NoticeNetworkDao : BaseNetworkDao
    {
        public virtual NetWorkResult<NoticeContentJson> GetList(NoticeParam param)
        {
            // Reading Result blocks the calling thread until the request finishes.
            return SendRequestAsync<NoticeContentJson>(HttpMethod.Get, Const.NoticeAPIUrl,
                AppCoopHeaders(param.ClientToken, param.PlatformKind)).Result;
        }
    }
}
