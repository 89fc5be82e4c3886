#nullable enable

namespace BBTCore
{
    /// <summary>
    /// コラムをより分ける情報を保持するクラス
    /// </summary>
    public class ColumnListParam
    {
        /// <summary>
        /// カテゴリコード
        /// </summary>
        public string? CategoryId { get; set; }

        /// <summary>
        /// 除外カテゴリコード
        /// </summary>
        public string? ExceptCategoryId { get; set; }

        /// <summary>
        /// 会員／優待会員区分
        /// </summary>
        public string?  ChargingTypeId { get; set; }

        /// <summary>
        /// 妊娠希望の有無
        /// </summary>
        public string? TargetId { get; set; }

        /// <summary>
        /// タグ名称
        /// </summary>
        public string? TagName { get; set; }

        /// <summary>
        /// 除外外タグ名称
        /// </summary>
        public string? ExceptTagName { get; set; }

        /// <summary>
        /// 頁数
        /// </summary>
        public int PageNum { get; set; }

        /// <summary>
        /// 頁毎の件数
        /// </summary>
        public int PageCount { get; set; }
    }
}
