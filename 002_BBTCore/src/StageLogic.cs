/*
 * Maps a last period start date and a cycle length to cycle stages and date ranges, all driven by
 * the menstruationStage table. Each method copies the table row for the cycle into an
 * eight-element array of day counts and walks those counts in order. GetMenstruationStage
 * subtracts them from an elapsed-day count to find the current sub-stage, and the "current"
 * methods call it with today's date. GetPeriodStage, GetStageDate, GetHighStageTypePeriod and
 * GetNextOvulationDay add the counts up to build dates. Every method except GetNextOvulationDay
 * rejects a cycle that fails IsValidCycle, and no method writes to a field.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    public class StageLogic
    {
        /// <summary>
        /// Positions 0 and 1 match the start and end dates in each inner pair that
        /// GetHighStageTypePeriod returns.
        /// </summary>
        public static readonly int ExpectationMenstruationStartDayIndex = 0;
        public static readonly int ExpectationMenstruationEndDayIndex = 1;

        /// <summary>
        /// Values 1 to 8 must stay consecutive and in this order. GetMenstruationStage casts its
        /// loop index straight to this type, and the index also picks the matching table column.
        /// </summary>
        public enum StageType
        {
            StageNone = 0,
            StageBlueProphase = 1,
            StageBlueAnaphase = 2,
            StagePinkProphase = 3,
            StagePinkAnaphase = 4,
            StageYellowProphase = 5,
            StageYellowAnaphase = 6,
            StageGreenProphase = 7,
            StageGreenAnaphase = 8
        }

        /// <summary>
        /// Holds the same values as StageType 1 to 7, with no StageNone and no StageGreenAnaphase.
        /// </summary>
        public enum SevenStageType
        {
            StageBlueProphase = 1,
            StageBlueAnaphase = 2,
            StagePinkProphase = 3,
            StagePinkAnaphase = 4,
            StageYellowProphase = 5,
            StageYellowAnaphase = 6,
            StageGreenProphase = 7
        }

        /// <summary>
        /// One range built by GetStageDate. stagType is a plain number from 1 to 6 assigned there;
        /// it is not a StageType value.
        /// </summary>
        public class StagDataDto
        {
            public int stagType { get; set; }
            public DateTime StageStart { get; set; }
            public DateTime StageEnd { get; set; }
        }

        /// <summary>
        /// リミット日数
        /// </summary>
        private readonly int LimitFutureDay = 45;

        /// <summary>
        /// The row is cycle minus Const.MenstruationStageMinCycleDay, and the eight columns are day
        /// lengths of the StageType sub-stages 1 to 8 in order. Each row totals one more than the
        /// row above, from 24 in row 0 to 45 in row 21. With only 22 rows, the Const min/max range
        /// must span at most 22 cycles, or the row lookups throw IndexOutOfRangeException.
        /// </summary>
        public readonly int[,] menstruationStage = new int[,] {
            {3, 3, 3, 3, 3, 3, 3, 3},
            {3, 3, 3, 3, 4, 3, 3, 3},
            {3, 3, 3, 3, 4, 4, 3, 3},
            {4, 3, 3, 3, 4, 4, 3, 3},
            {4, 4, 3, 3, 4, 4, 3, 3},
            {4, 4, 4, 3, 4, 4, 3, 3},
            {4, 4, 4, 4, 4, 4, 3, 3},
            {5, 4, 4, 4, 4, 4, 3, 3},
            {5, 5, 4, 4, 4, 4, 3, 3},
            {5, 5, 5, 4, 4, 4, 3, 3},
            {5, 5, 5, 5, 4, 4, 3, 3},
            {6, 5, 5, 5, 4, 4, 3, 3},
            {6, 6, 5, 5, 4, 4, 3, 3},
            {6, 6, 6, 5, 4, 4, 3, 3},
            {6, 6, 6, 6, 4, 4, 3, 3},
            {7, 6, 6, 6, 4, 4, 3, 3},
            {7, 7, 6, 6, 4, 4, 3, 3},
            {7, 7, 7, 6, 4, 4, 3, 3},
            {7, 7, 7, 7, 4, 4, 3, 3},
            {8, 7, 7, 7, 4, 4, 3, 3},
            {8, 8, 7, 7, 4, 4, 3, 3},
            {8, 8, 8, 7, 4, 4, 3, 3}};

        public virtual StageType GetCurrentMenstruationStage(DateTime latestMenstruationDay, int cycle)
        {
            // DateTime.Today is the local date at midnight, so the elapsed-day count is measured
            // from the start of today.
            var stage = GetMenstruationStage(latestMenstruationDay, DateTime.Today, cycle);

            return stage;
        }

        /// <summary>
        /// Returns StageNone for an invalid cycle, for a target before the start date, and for a
        /// day past the end of the row. The one exception is a day equal to the cycle, which counts
        /// as Blue prophase of the next cycle.
        /// </summary>
        public StageType GetMenstruationStage(DateTime latestMenstruationDay, DateTime targetDay, int cycle)
        {
            if (!IsValidCycle(cycle))
            {
                return StageType.StageNone;
            }

            // Copies the cycle's row so the loop below can index the day counts by sub-stage.
            int[] stage = new int[menstruationStage.GetLength(1)];
            for (int i = 0; i < menstruationStage.GetLength(1); i++)
            {
                stage[i] = menstruationStage[cycle - Const.MenstruationStageMinCycleDay, i];
            }

            var remain = targetDay - latestMenstruationDay;  // 次回生理予定日までの日数
            // TimeSpan.Days keeps only whole days and truncates toward zero, so time-of-day parts
            // in either date can shift the result by one.
            int day = remain.Days;
            if (day < 0)
            {
                return StageType.StageNone;
            }
            // This check comes before the loop because the loop alone would give StageNone once
            // the count has used up the row.
            if (day == cycle)
            {
                return StageType.StageBlueProphase;
            }

            // For example, with row 0 (all 3s) and day 7, the count goes 4, 1, then -2 at i = 3,
            // which gives StagePinkProphase. Day 23 reaches -1 only at i = 8 (GreenAnaphase), and
            // day 24 ends at 0 and falls through.
            for (int i = 1; i <= 8; i++)
            {
                day -= stage[i - 1];
                if (day < 0) // < にして当日をその期間に含む
                {
                    return (StageType)i;
                }
            }

            return StageType.StageNone;
        }
        /// <summary>
        /// 現在のステージ判定
        /// </summary>
        /// <param name="latestMenstruationDay">最終生理開始日</param>
        /// <param name="cycle">生理周期</param>
        /// <returns></returns>
            public virtual StageRangeDto.FourStageType GetCurrentFourStage(DateTime latestMenstruationDay, int cycle)
        {
            var type = GetMenstruationStage(latestMenstruationDay, DateTime.Today, cycle);

            // Every switch branch below overwrites this starting value.
            StageRangeDto.FourStageType stagetype = StageRangeDto.FourStageType.StageBlue;
            switch (type)
            {
                case StageType.StageBlueProphase:
                case StageType.StageBlueAnaphase:
                    {
                        // Recomputes the elapsed days so that the "next cycle starts today" case,
                        // which GetMenstruationStage reports as Blue prophase, becomes StageNone
                        // in the four-stage view.
                        var remain = DateTime.Today - latestMenstruationDay;  // 次回生理予定日までの日数
                        int day = remain.Days;
                        if (day == cycle)
                        {
                            stagetype = StageRangeDto.FourStageType.StageNone;
                        }
                        else
                        {
                            stagetype = StageRangeDto.FourStageType.StageBlue;
                        }
                    }
                    break;
                case StageType.StagePinkProphase:
                case StageType.StagePinkAnaphase:
                    stagetype = StageRangeDto.FourStageType.StagePink;
                    break;
                case StageType.StageYellowProphase:
                case StageType.StageYellowAnaphase:
                    stagetype = StageRangeDto.FourStageType.StageYellow;
                    break;
                case StageType.StageGreenProphase:
                case StageType.StageGreenAnaphase:
                    stagetype = StageRangeDto.FourStageType.StageGreen;
                    break;
                default:
                    // This branch covers StageNone from an invalid cycle, from a date before the
                    // start or from a date past the row's end.
                    stagetype = StageRangeDto.FourStageType.StageNone;
                    break;
            }

            return stagetype;
        }

        /// <summary>
        /// Returns date pairs of the form [start, end]. The start is latestMenstruationDay plus the
        /// first two sub-stage lengths, and the end adds sub-stages 3 to 5 on top. Later pairs
        /// repeat this shifted by whole cycles. With isPast false, the method returns null unless
        /// today falls inside a stage.
        /// </summary>
        public virtual List<List<DateTime>> GetHighStageTypePeriod(DateTime latestMenstruationDay, int cycle, bool isPast = false)
        {
            if(!isPast)
            {
                var todayType = GetMenstruationStage(latestMenstruationDay, DateTime.Today, cycle);

                if (todayType == StageType.StageNone)
                {
                    return null;
                }
            }

            // This check is also needed when isPast is true, because the today check is skipped in
            // that case.
            if(!IsValidCycle(cycle))
            {
                return null;
            }

            int stageExpectationMenstruationDays = 0;//高温期開始日
            int stageYellowDays = 0;//高温期終了日

            // 生理予定日特定
            List <List<DateTime>> retList = new List<List<DateTime>>();
            List<DateTime> datetimeList = new List<DateTime>();
            int[] stage = new int[menstruationStage.GetLength(1)];
            for (int i = 0; i < menstruationStage.GetLength(1); i++)
            {
                stage[i] = menstruationStage[cycle - Const.MenstruationStageMinCycleDay, i];
            }
            // Sums sub-stages 1 and 2. For row 0 this gives an offset of 6 days.
            for (int i = 1; i <= 2; i++)
            {
                stageExpectationMenstruationDays += stage[i - 1];
            }
            // Sums sub-stages 3, 4 and 5. For row 0 this gives a span of 9 days, so the first pair
            // is latest+6 and latest+15.
            for (int i = 3; i <= 5; i++)
            {
                stageYellowDays += stage[i - 1];
            }
            
            datetimeList.Add(latestMenstruationDay.AddDays(stageExpectationMenstruationDays));
            datetimeList.Add(latestMenstruationDay.AddDays(stageExpectationMenstruationDays + stageYellowDays)); 
            retList.Add(datetimeList);

            while(true)
            {
                // Only the start offset is compared with LimitFutureDay (45 days from
                // latestMenstruationDay), so the end of the last pair can land beyond that limit.
                if(stageExpectationMenstruationDays + cycle > LimitFutureDay)
                {
                    break;
                }

                // Shifts both dates by one cycle, keeping the same span.
                stageExpectationMenstruationDays += cycle;
                datetimeList = new List<DateTime>();
                datetimeList.Add(latestMenstruationDay.AddDays(stageExpectationMenstruationDays));
                datetimeList.Add(latestMenstruationDay.AddDays(stageExpectationMenstruationDays + stageYellowDays)); 
                retList.Add(datetimeList);
            }

            return retList;
        }

        public bool IsValidCycle(int cycle)
        {
            // The bounds are inclusive. Every method that indexes menstruationStage relies on this
            // check to keep the row index inside the table.
            if (cycle < Const.MenstruationStageMinCycleDay || Const.MenstruationStageMaxCycleDay < cycle)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 次回排卵日を取得します
        /// </summary>
        /// <param name="latestMenstruationDay">最終生理開始日</param>
        /// <param name="cycle">生理周期</param>
        /// <returns>次回排卵日</returns>
        public DateTime GetNextOvulationDay(DateTime latestMenstruationDay, int cycle)
        {
            int stageExpectationMenstruationDays = 0;//高温期開始日
            int[] stage = new int[menstruationStage.GetLength(1)];

            // This method has no cycle check. A cycle for which IsValidCycle is false makes this
            // read throw IndexOutOfRangeException.
            for (int i = 0; i < menstruationStage.GetLength(1); i++)
            {
                stage[i] = menstruationStage[cycle - Const.MenstruationStageMinCycleDay, i];
            }

            // Adds sub-stages 1 to 4, so the result is the day after the Pink sub-stages end. For
            // row 0 this is latest+12.
            for (int i = 1; i <= 4; i++)
            {
                stageExpectationMenstruationDays += stage[i - 1];
            }

            return latestMenstruationDay.AddDays(stageExpectationMenstruationDays);
        }

        /// <summary>
        /// 最終生理開始日から次回予定日ごとの各ステージ期間を取得します
        /// 注：単位は【日】
        /// </summary>
        /// <param name="latestMenstruationDay"></param>
        /// <param name="cycle"></param>
        /// <returns>ステージ期間のリスト</returns>
        public virtual List<StageRangeDto> GetPeriodStage(DateTime latestMenstruationDay, int cycle)
        {
            // Returns four inclusive ranges (Blue, Pink, Yellow, Green), each covering two
            // consecutive sub-stages.
            if (!IsValidCycle(cycle))
            {
                return null;
            }

            int stageDays = 0;
            List<StageRangeDto> ret = new List<StageRangeDto>();
            DateTime stageStart = new DateTime();

            // ステージ期間特定
            int[] stage = new int[menstruationStage.GetLength(1)];
            for (int i = 0; i < menstruationStage.GetLength(1); i++)
            {
                stage[i] = menstruationStage[cycle - Const.MenstruationStageMinCycleDay, i];
            }
            stageStart = latestMenstruationDay;

            // stageDays is cumulative, and a range is emitted only at even i. For row 0 the ranges
            // are latest+0..5, +6..11, +12..17 and +18..23.
            for (int i = 1; i <= 8; i++)
            {
                stageDays += stage[i - 1];
                if(i == 2)
                {
                    StageRangeDto stageDto = new StageRangeDto();
                    stageDto.stageNo = StageRangeDto.FourStageType.StageBlue;
                    stageDto.start = stageStart;
                    // The end date is inclusive, so it is one day less than the cumulative total.
                    // The next range starts on the day after it.
                    stageDto.end = latestMenstruationDay.AddDays(stageDays-1);
                    stageStart = stageDto.end.AddDays(1);
                    ret.Add(stageDto);
                }
                if(i == 4)
                {
                    StageRangeDto stageDto = new StageRangeDto();
                    stageDto.stageNo = StageRangeDto.FourStageType.StagePink;
                    stageDto.start = stageStart;
                    stageDto.end = latestMenstruationDay.AddDays(stageDays-1);
                    stageStart = stageDto.end.AddDays(1);
                    ret.Add(stageDto);
                }
                if(i == 6)
                {
                    StageRangeDto stageDto = new StageRangeDto();
                    stageDto.stageNo = StageRangeDto.FourStageType.StageYellow;
                    stageDto.start = stageStart;
                    stageDto.end = latestMenstruationDay.AddDays(stageDays-1);
                    stageStart = stageDto.end.AddDays(1);
                    ret.Add(stageDto);
                }
                if(i == 8)
                {
                    StageRangeDto stageDto = new StageRangeDto();
                    stageDto.stageNo = StageRangeDto.FourStageType.StageGreen;
                    stageDto.start = stageStart;
                    stageDto.end = latestMenstruationDay.AddDays(stageDays-1);
                    stageStart = stageDto.end.AddDays(1);
                    ret.Add(stageDto);
                }
            }

            return ret;
        }

        /// <summary>
        /// 最終生理開始日から次回予定日ごとの各ステージ期間を取得します
        /// 注：単位は【日】
        /// </summary>
        /// <param name="latestMenstruationDay"></param>
        /// <param name="cycle"></param>
        /// <returns>ステージ期間のリスト</returns>
        public virtual List<StagDataDto> GetStageDate(DateTime latestMenstruationDay, int cycle)
        {
            // Returns six inclusive ranges. Sub-stages 3 and 4 are merged into one range, and so
            // are 7 and 8; the other sub-stages each get their own range.
            if (!IsValidCycle(cycle))
            {
                return null;
            }

            int stageDays = 0;
            List<StagDataDto> ret = new List<StagDataDto>();
            DateTime stageStart = new DateTime();

            // ステージ期間特定
            int[] stage = new int[menstruationStage.GetLength(1)];
            for (int i = 0; i < menstruationStage.GetLength(1); i++)
            {
                stage[i] = menstruationStage[cycle - Const.MenstruationStageMinCycleDay, i];
            }

            stageStart = latestMenstruationDay;
            // Set by the first switch and read when the range is built. The numbering 1 to 6
            // follows the order of the emitted ranges.
            int stageType = 0;
            for (int i = 1; i <= 8; i++)
            {
                stageDays += stage[i - 1];

                switch (i)
                {
                    case 1: stageType = 1; break;
                    case 2: stageType = 2; break;
                    case 4: stageType = 3; break;
                    case 5: stageType = 4; break;
                    case 6: stageType = 5; break;
                    case 8: stageType = 6; break;
                    default: break;
                }

                // Skipping i = 3 and i = 7 still lets stageDays grow, and stageStart stays where
                // it was. The next range therefore spans two sub-stages. For row 1
                // {3,3,3,3,4,3,3,3} the ranges are 0..2, 3..5, 6..11, 12..15, 16..18 and 19..24.
                switch(i)
                {
                    case 3: continue;
                    case 7: continue;
                    default: break;
                }

                StagDataDto stagDataDto = new StagDataDto();
                stagDataDto.stagType = stageType;
                stagDataDto.StageStart = stageStart;
                stagDataDto.StageEnd = latestMenstruationDay.AddDays(stageDays - 1);
                ret.Add(stagDataDto);
                // The next range starts on the day after this range's inclusive end.
                stageStart = latestMenstruationDay.AddDays(stageDays);
            }

            return ret;
        }
    }
}
