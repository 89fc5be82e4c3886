namespace BBTCore
{
    /// <summary>
    /// コラム記事
    /// </summary>
    public class ColumnListItemJson
    {
        public int ColumnId { get; set; }

        public string StartDatetime { get; set; }

        public string ReferenceUrl { get; set; }

        /// <summary>
        /// Set by the app: 1 = PR article.
        /// </summary>
        public int PRFlag { get; set; }

        /// <summary>
        /// Set by the app: started within the last 14 days.
        /// </summary>
        public bool NewFlag { get; set; }
    }
}
