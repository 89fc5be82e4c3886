/*
 * Content of the column list reply: the total column count and the columns this reply carries.
 */
using System.Collections.Generic;

namespace BBTCore
{
    /// <summary>
    /// コラム一覧APIの応答内容
    /// </summary>
    public class ColumnListContentJson
    {
        public int TotalColumnCount { get; set; }

        public List<ColumnListItemJson> Columns { get; set; }
    }
}
