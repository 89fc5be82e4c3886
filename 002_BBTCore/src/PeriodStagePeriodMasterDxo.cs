/*
 * Flattens a ValneVik period-stage payload, which is a list of periods each holding stages, into
 * one flat list of stage entries.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    /// <summary>
    /// ValneVik.ReceivePeriodStagePeriodからPeriodStagePeriodMasterリストに変換
    /// </summary>
    public static class PeriodStagePeriodMasterDxo
    {
        /// <summary>
        /// ValneVik.ReceivePeriodStagePeriodからPeriodStagePeriodMasterリストに変換
        /// </summary>
        /// <param name="src">ValneVik.ReceivePeriodStagePeriod</param>
        /// <returns>PeriodStagePeriodMasterリスト</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static List<PeriodStagePeriodMaster> ConvertPeriodStagePeriod(ValneVikReceivePeriodStagePeriod src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            List<PeriodStagePeriodMaster> result = new();
            if (src.PeriodList != null)
            {
                int Length = src.PeriodList.Length;

                // Stages are appended period by period in payload order, and the grouping by
                // period is lost. For example, periods with 3 and 2 stages give 5 entries, the
                // first 3 from the first period. A period with null Stages adds nothing, and a
                // null PeriodList gives an empty list.
                for (int i = 0; i < Length; i++)
                {
                    var periodList = src.PeriodList[i];
                    if(periodList.Stages != null)
                    {
                        int srcStages = periodList.Stages.Length;
                        for (int j = 0; j < srcStages; j++)
                        { 
                            var stagesData = periodList.Stages[j];

                            PeriodStagePeriodMaster periodStagePeriod = new()
                            {
                                Start = stagesData.Start,
                                End = stagesData.End,
                                PeriodStageNo = stagesData.PeriodStageNo,
                                PeriodStage = stagesData.PeriodStage,
                            };
                            result.Add(periodStagePeriod);
                        }
                    }
                }
            }

            return result;
        }
    }
}
