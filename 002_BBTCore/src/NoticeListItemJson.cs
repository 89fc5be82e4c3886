namespace BBTCore
{
    /// <summary>
    /// お知らせ
    /// </summary>
    public class NoticeListItemJson
    {
        /// <summary>
        /// Compared as text, so it must be a sortable date string.
        /// </summary>
        public string StartDate { get; set; }
    }
}
