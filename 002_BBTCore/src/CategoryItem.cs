#nullable enable

namespace BBTCore
{
    /// <summary>
    /// コラムのカテゴリ情報を保持するクラス
    /// </summary>
    public class CategoryItem
    {
        /// <summary>
        /// カテゴリコード
        /// </summary>
        public string? CategoryId { get; set; }
        /// <summary>
        /// カテゴリ名称
        /// </summary>
        public string? CategoryName { get; set; }
    }
}
