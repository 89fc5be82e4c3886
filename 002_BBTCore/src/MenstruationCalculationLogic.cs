/*
 * Derives cycle figures from recorded period start days: the next expected start, an ovulation
 * estimate, and the average, longest and shortest gap in days between consecutive starts. Each
 * public method handles the no-data case early. Cycle lengths come back as 0 and dates as a value
 * built from Const.DateNull ticks, so callers must check for those values. The average works on a
 * copy and filters gaps through IsValidCycle, and for longer histories through IsValidDiff, before
 * CalAverage. The max and min methods skip those filters and sort and trim the caller's list in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

// 生理計算系

namespace BBTCore
{
    public class MenstruationCalculationLogic
    {
        // 次回生理予定
        public virtual DateTime CalculateMenstruationPeriod(DateTime recentMenstruation, Int32 averageCycle)
        {
            // Zero is what CalculateAverageCycle returns when it has too little data. Adding it
            // would only echo the start day back, so the null-date sentinel is returned instead.
            if (averageCycle == 0)
            {
                return new DateTime(Const.DateNull);
            }

            // For example, a start on March 1 with a 28-day average gives March 29.
            var period = recentMenstruation.AddDays(averageCycle);

            return period;
        }

        // 排卵推定日
        public virtual DateTime CalculateOvulationDay(DateTime recentMenstruation, DateTime expectationMenstruationPeriod, Int32 averageCycle)
        {
            // Same zero guard as the next-period calculation: no average means no estimate.
            if(averageCycle == 0)
            {
                return new DateTime(Const.DateNull);
            }

            var obj = new StageLogic();

            // When StageLogic accepts the cycle, the estimate comes from its next-ovulation rule.
            // Otherwise it is a fixed offset from the expected period.
            if (obj.IsValidCycle(averageCycle))
            {

                return obj.GetNextOvulationDay(recentMenstruation, averageCycle);
            }

            // The sentinel is recognised only by exact equality, so shifting it with AddDays would
            // produce a real-looking date. It is passed back unchanged instead.
            if (DateTime.Compare(expectationMenstruationPeriod, new DateTime(Const.DateNull)) == 0)
            {
                return expectationMenstruationPeriod;
            }

            return expectationMenstruationPeriod.AddDays(Const.OvaluationNoStageExpectedDay);
        }

        // 平均周期
        public virtual Int32 CalculateAverageCycle(List<Menstruation> menstruationList)
        {
            // Copying keeps the caller's list from being re-sorted or trimmed here.
            var listCache = new List<Menstruation>(menstruationList);
            // Count taken before trimming; below it decides whether the neighbour-difference
            // filter applies.
            var listCacheCount = listCache.Count;
            var cycleList = new List<Int32>();

            var validCycleList = new List<Int32>();

            // リストが2情報未満は計算されない
            if (listCache.Count < Const.MenstruationMinListCount)
            {
                return 0;
            }

            // リストごとに周期算出対象期間を一定にする
            listCache.Sort((me1, me2) => DateTime.Compare(me2.StartDay, me1.StartDay));

            while (listCache.Count > Const.MenstruationMaxCycleCount)
            {
                listCache.RemoveAt(listCache.Count - 1);
            }

            // 周期リスト
            for (Int32 i = 1; i < listCache.Count; i++)
            {
                // Newer start minus older start, so never negative; for example, starts on Mar 29
                // and Mar 1 give 28.
                Int32 cycle = (listCache[i - 1].StartDay - listCache[i].StartDay).Days;

                if (IsValidCycle(cycle))
                {
                    validCycleList.Add(cycle);
                }
            }

            // Short histories average every in-range gap. Longer ones also drop gaps that jump too
            // far from the neighbouring gap.
            if (listCacheCount >= Const.MenstruationMaxCycleCount)
            {
                // 月経情報の途中に変な周期があっても差分し大きくないものは加える
                for (Int32 i = 1; i < validCycleList.Count; i++)
                {
                    // 最後の周期は必ず加える
                    if (i == validCycleList.Count - 1)
                    {
                        // The last, oldest valid gap is added without any comparison.
                        cycleList.Add(validCycleList[i]);
                    }
                    else
                    {
                        // Index 0 is never added in this branch; it only serves as the base that
                        // index 1 is compared with.
                        Int32 previousCycle = validCycleList[i - 1];

                        Int32 currentCycle = validCycleList[i];

                        // Each gap is compared with the next-newer valid gap, not with the last
                        // one accepted.
                        if (IsValidDiff(previousCycle, currentCycle))
                        {
                            cycleList.Add(validCycleList[i]);
                        }
                    }
                }
            }
            else
            {
                cycleList = validCycleList;
            }

            // CalAverage gives 0 when no gap survived, for example when every gap is out of range.
            return CalAverage(cycleList);
        }

        public virtual Int32 GetMaxMenstruationCycle(List<Menstruation> list)
        {
            // 記録が2件以下の場合
            if (list.Count < Const.MenstruationMinListCount)
            {
                return 0;
            }

            // ソート
            list.Sort((me1, me2) => DateTime.Compare(me1.StartDay, me2.StartDay));

            while (list.Count > Const.MenstruationMaxCycleCount)
            {
                list.RemoveAt(0);
            }


            // Seeded with the first gap; the loop then recomputes it from i = 1. For example, Jan
            // 1, Jan 29 and Feb 28 give gaps 28 and 30, so the max is 30. Gaps are not
            // range-checked here.
            Int32 max = (list[1].StartDay - list[0].StartDay).Days;

            // 最大値を検出
            for (Int32 i = 1; i < list.Count; i++)
            {
                Int32 currentValue = (list[i].StartDay - list[i - 1].StartDay).Days;

                if (max < currentValue)
                {
                    max = currentValue;
                }
            }

            return max;
        }

        public virtual Int32 GetMinMenstruationCycle(List<Menstruation> list)
        {
            // 記録が1件以下の場合はキャンセル
            if (list.Count < Const.MenstruationMinListCount)
            {
                return 0;
            }

            // ソート
            list.Sort((me1, me2) => DateTime.Compare(me1.StartDay, me2.StartDay));

            while (list.Count > Const.MenstruationMaxCycleCount)
            {
                list.RemoveAt(0);
            }

            // Same seeding and trimming as the max; with the Jan 1, Jan 29, Feb 28 example the min
            // is 28.
            Int32 min = (list[1].StartDay - list[0].StartDay).Days;

            // 最小値を検出
            for (Int32 i = 1; i < list.Count; i++)
            {
                Int32 currentValue = (list[i].StartDay - list[i - 1].StartDay).Days;

                if (min > currentValue)
                {
                    min = currentValue;
                }
            }

            return min;
        }

        private Int32 CalAverage(List<Int32> cycleList )
        {
            // An empty list gives 0 instead of dividing by zero.
            if(cycleList.Count == 0)
            {
                return 0;
            }

            Int32 sum = 0;
            Int32 average;

            for (Int32 i = 0; i < cycleList.Count; i++)
            {
                sum += cycleList[i];
            }

            // Integer division truncates: gaps 28, 30 and 31 sum to 89 and average to 29.
            average = sum / cycleList.Count;

            return average;

        }

        private Boolean IsValidCycle(Int32 currentCycle)
        {
            // Both bounds are inclusive: a gap equal to MenstruationMinCycle or
            // MenstruationMaxCycle is valid.
            if (currentCycle < Const.MenstruationMinCycle || currentCycle > Const.MenstruationMaxCycle)
            {
                return false;
            }

            return true;
            
        }

        private Boolean IsValidDiff(Int32 previousCycle,Int32 currentCycle)
        {
            // The window is relative to the previous gap: current must lie between previous +
            // MinCycleDiff and previous + MaxCycleDiff, inclusive.
            Int32 min = previousCycle + Const.MenstruationMinCycleDiff;

            Int32 max = previousCycle + Const.MenstruationMaxCycleDiff;

            if (currentCycle < min || currentCycle > max)
            {
                return false;
            }

            return true;

        }


    }
}
