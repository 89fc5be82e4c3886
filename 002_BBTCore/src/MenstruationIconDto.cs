using System;

namespace BBTCore
{
    /// <summary>
    /// 生理アイコンDTO
    /// </summary>
    public class MenstruationIconDto
    {
        /// <summary>
        /// 日付
        /// </summary>
        public DateTime Day { get; set; }

        /// <summary>
        /// 生理中の日であるかどうか
        /// </summary>
        public bool IsMenstruationPeriod { get; set; }

        /// <summary>
        /// 持続期間である日であるかどうか
        /// </summary>
        public bool IsInMenstruationPeriod { get; set; }

        /// <summary>
        /// 予定期間である日であるかどうか
        /// </summary>
        public bool IsExpectationMenstruationPeriod { get; set; }

        /// <summary>
        /// 妊娠可能性が高い期間の始まりの日であるかどうか
        /// </summary>
        public bool StartHighPregnantCapabilityPeriod { get; set; }

        /// <summary>
        /// 排卵日であるかどうか
        /// </summary>
        public bool IsOvulationDay { get; set; }

        /// <summary>
        /// 生理中又は生理予定の最初の日であるかどうか
        /// </summary>
        public bool IsStartAllMenstruationPeriod { get; set; }

        /// <summary>
        /// 排卵日と妊娠可能性が高い期間が重なる日数
        /// </summary>
        public int PeriodOvulationDayAndStartHighPregnantCapabilityPeriod { get; set; }

        /// <summary>
        /// 妊娠可能性が高い期間の日数
        /// </summary>
        public int HighPregnantCapabilityPeriod { get; set; }

        /// <summary>
        /// 生理期間と生理予定期間を合わせて生理中である日数
        /// </summary>
        public int AllMenstruationPeriod { get; set; }

        /// <summary>
        /// 生理周期の形態
        /// </summary>
        public StageRangeDto.FourStageType MenstruationCategory { get; set; }
    }
}
