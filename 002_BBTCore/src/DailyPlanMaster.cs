using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// 今日の予定マスタ
    /// </summary>
    public class DailyPlanMaster : LocalMasterBase
    {
        /// <summary>
        /// IDに使われる値
        /// 記録日
        /// </summary>
        [PrimaryKey]
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// 性行為
        /// </summary>
        public bool Sex { get; set; }

        /// <summary>
        /// 作成日
        /// </summary>
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// 更新日
        /// </summary>
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// 日付を取得する。
        /// </summary>
        public override DateTime GetDate()
        {
            // Keyed by record date, giving at most one plan row per stored date.
            return RecordDate;
        }
    }
}
