using System;

namespace BBTCore
{
    /// <summary>
    ///  生理期のDTO
    /// </summary>
    public class PeriodDto
    {
        /// <summary>
        /// 記録した最新の生理日
        /// </summary>
        public DateTime RecentMenstruationDate { get; set; }

        /// <summary>
        /// 次回の生理予定日
        /// </summary>
        public DateTime NextMenstruationPeriod { get; set; }
    }
}
