using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// 今日のメモマスタ
    /// </summary>
    public class DailyMemoMaster : LocalMasterBase
    {
        /// <summary>
        /// IDに使われる値
        /// 記録日
        /// </summary>
        [PrimaryKey]
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// メモ
        /// </summary>
        [MaxLength(400)]
        public string Memo { get; set; }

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
            // Keyed by record date; at most one memo per date, limited to 400 characters by
            // MaxLength.
            return RecordDate;
        }
    }
}
