/*
 * Builds a single ExpectedMaster from five separate ValneVik prediction payloads. All five must be
 * non-null. From each list-valued payload only the first element is read: the first expected
 * menstruation's start, the first expected ovulation, and the first high range of the first
 * fertile period. The average cycle and the central fertile day are copied directly.
 */
using System;

namespace BBTCore
{
    /// <summary>
    /// 算出情報のDxoクラス
    /// </summary>
    public static class ExpectedMasterDxo
    {
        /// <summary>
        /// ExpectedMaster算出情報のDxoクラス 
        /// </summary>
        /// <param name="expectedMenstruation"></param>
        /// <param name="expectedOvulation"></param>
        /// <param name="averageCycle"></param>
        /// <param name="pregnancyPossible"></param>
        /// <param name="pregnancyPossiblePeriod"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">引数がNull</exception>
        public static ExpectedMaster Convert(
            ValneVikReceiveExpectedMenstruation expectedMenstruation,
            ValneVikReceiveExpectedOvulation expectedOvulation,
            ValneVikReceiveAverageCycle averageCycle,
            ValneVikReceivePregnancyPossible pregnancyPossible,
            ValneVikReceivePregnancyPossiblePeriod pregnancyPossiblePeriod)
        {
            if (expectedMenstruation == null
                || expectedOvulation == null
                || averageCycle == null
                || pregnancyPossible == null
                || pregnancyPossiblePeriod == null)
            {
                throw new ArgumentNullException();
            }

            var expectedMaster = new ExpectedMaster();

            // 月経開始
            if (expectedMenstruation.MensList != null && expectedMenstruation.MensList.Length > 0)
            {
                // Later entries in MensList are ignored. An empty or null list leaves Menstruation
                // unassigned.
                var mens = expectedMenstruation.MensList[0];
                expectedMaster.Menstruation = mens.Start;
            }

            // 排卵予定日
            if (expectedOvulation.OvulationList != null && expectedOvulation.OvulationList.Length > 0)
            {
                // An empty or null OvulationList leaves Ovulation unassigned.
                var ovulaton = expectedOvulation.OvulationList[0];
                expectedMaster.Ovulation = ovulaton;
            }

            // 平均周期日数
            expectedMaster.AveragePeriod = averageCycle.AverageCycle;

            // 妊娠しやすいタイミング中央
            expectedMaster.PregnanyPossible = pregnancyPossible.PregnancyPossible;

            // 妊娠しやすいタイミング
            var period = pregnancyPossiblePeriod.PregnancyPossibleList;

            // Only period[0].High[0] is used, and any further periods or ranges are ignored. A
            // null or empty list leaves both bounds unassigned.
            if (period != null && period.Length > 0)
            {
                expectedMaster.HighPregnacyCapabilityPossibleStart = period[0].High[0].Start;
                expectedMaster.HighPregnacyCapabilityPossibleEnd = period[0].High[0].End;
            }

            expectedMaster.ExpectedId = 0; // 固定値

            return expectedMaster;
        }
    }
}
