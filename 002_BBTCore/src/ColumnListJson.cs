/*
 * Root of the column list reply; the columns sit under Content.
 */
namespace BBTCore
{
    /// <summary>
    /// コラム一覧APIの応答
    /// </summary>
    public class ColumnListJson
    {
        public ColumnListContentJson Content { get; set; }
    }
}
