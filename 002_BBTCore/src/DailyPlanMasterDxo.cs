/*
 * Converts the sex-activity part of daily records between DailyPlanMaster, Condition and the
 * ValneVik plan payloads. ConvertToConditionBy merges plans into an existing Condition list by
 * date. The Convert overloads build new lists or payloads, one entry per item. Null arguments
 * throw ArgumentNullException, and a receive payload with an ErrorCode throws ArgumentException.
 */
namespace BBTCore
{
    /// <summary>
    /// 日常記録 行為

    /// </summary>
    public static class DailyPlanMasterDxo
    {
        /// <summary>
        /// List<DailyPlanMaster> Conditionリスト（変換先）に性交渉を追記します
        /// </summary>
        /// <param name="targetList">Conditionリスト</param>
        /// <param name="src">List<DailyPlanMaster></param>
        /// <returns>Conditionリスト</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static List<Condition> ConvertToConditionBy(List<Condition> targetList, List<DailyPlanMaster> src)
        {
            if (targetList == null)
            {
                throw new ArgumentNullException();
            }
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            // The merge happens in place, and the method returns the same list instance the caller
            // passed, not a copy.
            foreach (var plan in src)
            {
                // FindIndex stops at the first Condition with an equal Day, so only that one is
                // updated when the target holds repeated dates.
                var index = targetList.FindIndex(obj => obj.Day == plan.RecordDate);

                if (index != -1)
                {
                    targetList[index].SexFlag = plan.Sex;
                }
                else
                {
                    // Appended conditions carry only Day and SexFlag. Because they join targetList
                    // at once, a later plan on the same date updates them. For example, a target
                    // with D1 and plans D1 true, D2 true, D2 false ends with D1 true and one D2
                    // whose SexFlag is false.
                    targetList.Add(new Condition()
                    {
                        Day = plan.RecordDate,
                        SexFlag = plan.Sex,
                    });
                }
            }
            return targetList;
        }

        /// <summary>
        /// ValneVik.ReceiveDailyPlanからDailyPlanMasterリストに変換
        /// </summary>
        /// <param name="src">ValneVik.ReceiveDailyPlan</param>
        /// <returns>DailyPlanMasterリスト</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static List<DailyPlanMaster> Convert(ValneVikReceiveDailyPlan src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            if (src.ErrorCode != null)
            {
                throw new ArgumentException("エラーはサポートしていません。事前に弾いてください。");
            }

            List<DailyPlanMaster> result = new();

            // A null PlanDataList gives an empty list.
            if (src.PlanDataList != null)
            {
                int Length = src.PlanDataList.Length;

                for (int i = 0; i < Length; i++)
                {
                    var srcdata = src.PlanDataList[i];

                    DailyPlanMaster dailyPlan = new()
                    {
                        Sex = srcdata.Sex,
                        RecordDate = srcdata.Date
                    };
                    result.Add(dailyPlan);
                }
            }

            return result;
        }

        /// <summary>
        /// List<DailyPlanMaster> ValneVik.SendDailyPlan に変換します
        /// </summary>
        /// <param name="src">日常記録 行為</param>
        /// <returns>ValneVik.SendDailyPlan</returns>
        /// <exception cref="ArgumentNullException">引数がNull</exception>
        public static ValneVikSendDailyPlan Convert(List<DailyPlanMaster> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            ValneVikSendDailyPlan result = new();

            int length = src.Count;
            // An empty list leaves PlanDataList unassigned.
            if (length > 0)
            {
                result.PlanDataList = new ValneVikDailyPlan[length];
                for (int i = 0; i < length; i++)
                {
                    // This resolves to the private overload below, which throws for a null
                    // element.
                    result.PlanDataList[i] = Convert(src[i]);
                }
            }

            return result;
        }

        private static ValneVikDailyPlan Convert(DailyPlanMaster src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            return new ValneVikDailyPlan()
            {
                Sex = src.Sex,
                Date = src.RecordDate,
            };
        }

        /// <summary>
        /// List<Condition> List<DailyPlanMaster> に変換します
        /// </summary>
        /// <param name="src">算出情報</param>
        /// <returns>DailyPlanMasterリスト</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static List<DailyPlanMaster> Convert(List<Condition> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            // Keeps only Day and SexFlag and drops every health field. The result has one plan per
            // Condition, even where SexFlag is false.
            return src.ConvertAll(new Converter<Condition, DailyPlanMaster>(localEntity => new DailyPlanMaster()
            {
                RecordDate = localEntity.Day,
                Sex = localEntity.SexFlag,
            }
            ));
        }
    }
}
