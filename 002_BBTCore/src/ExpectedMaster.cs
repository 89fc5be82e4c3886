using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// 当月の月経予定を格納するテーブル(常に1月分のレコードを保有)
    /// </summary>
    public class ExpectedMaster
    {
        /// <summary>
        /// IDに使われる値
        /// ユニークキー
        /// </summary>
        [PrimaryKey]
        public int ExpectedId { get; set; }

        /// <summary>
        /// 月経予定日
        /// </summary>
        public DateTime Menstruation { get; set; }

        /// <summary>
        /// 排卵予定日
        /// </summary>
        public DateTime Ovulation { get; set; }

        /// <summary>
        /// 周期予測値（日数）
        /// </summary>
        public int AveragePeriod { get; set; }

        /// <summary>
        /// 妊娠可能性対象の日、レコードが存在しない場合は妊娠可能性対象なし
        /// 文字列：HIGH,MEDIUM,LOWのいずれか
        /// </summary>
        public string PregnanyPossible { get; set; }

        /// <summary>
        /// 妊娠可能日：大
        /// 開始
        /// </summary>
        public DateTime HighPregnacyCapabilityPossibleStart { get; set; }

        /// <summary>
        /// 妊娠可能日：大
        /// 終了
        /// </summary>
        public DateTime HighPregnacyCapabilityPossibleEnd { get; set; }

        /// <summary>
        /// 作成日
        /// </summary>
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// 更新日
        /// </summary>
        public DateTime UpdatedAt { get; set; }
    }
}
