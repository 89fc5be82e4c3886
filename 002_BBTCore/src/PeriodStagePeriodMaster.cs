using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// 本日以前の月経周期、生理開始日、生理終了日を格納するテーブル(常に3月分のレコードを保有)
    /// </summary>
    public class PeriodStagePeriodMaster
    {
        /// <summary>
        /// 大期間の開始日
        /// </summary>
        public DateTime Start { get; set; }

        /// <summary>
        /// 大期間の終了日
        /// </summary>
        public DateTime End { get; set; }

        /// <summary>
        /// 大期間番号
        /// </summary>
        public int PeriodStageNo { get; set; }

        /// <summary>
        /// 大期間境界表示（今はnull、将来的に必要になった時に名前を割り当てる）
        /// </summary>
        public string PeriodStage { get; set; }
    }
}
