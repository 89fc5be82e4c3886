/*
 * Plain pair of a keyword and a tag name.
 */
namespace BBTCore
{
    /// <summary>
    /// キーワードアイテム
    /// </summary>
    public class KeywordItem
    {
        public string Keyword { get; set; }

        public string TagName { get; set; }
    }
}
