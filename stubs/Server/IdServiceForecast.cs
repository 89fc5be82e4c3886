// Stands in for the ID service's forecasts: computed from an account's kept periods with the core's own calculation logic.
using BBTCore;

namespace BBT.Server
{
    public sealed class IdServiceForecast
    {
        /// <summary>
        /// Pregnancy possibility by period stage number 1-7, as the app shows them.
        /// </summary>
        private static readonly string[] Possibility = { null, "低い", "中", "やや高い", "高い", "高い", "やや高い", "中" };

        private readonly StageLogic stageLogic = new StageLogic();
        private readonly MenstruationCalculationLogic calculationLogic = new MenstruationCalculationLogic();
        private readonly List<DateTime> starts;
        private readonly int averageCycle;

        public IdServiceForecast(IEnumerable<DateTime> menstruationStarts)
        {
            starts = menstruationStarts.OrderBy(start => start).ToList();
            averageCycle = calculationLogic.CalculateAverageCycle(starts.ConvertAll(start => new Menstruation { StartDay = start }));
        }

        private DateTime Recent => starts[starts.Count - 1];

        private bool IsPastExpected => DateTime.Today > Recent.AddDays(averageCycle);

        public BaseValneVikReceive ExpectedMenstruation()
        {
            var error = CheckCycle(Const.ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForExpectedMens, Const.ErrorCodeAverageCycleIsOutOfRangeForExpectedMens, false);
            return error ?? new ValneVikReceiveExpectedMenstruation
            {
                MensList = Enumerable.Range(1, Const.MenstruationMaxCycleCount)
                    .Select(count => new ValneVikExpectedMenstruation { Start = calculationLogic.CalculateMenstruationPeriod(Recent, averageCycle * count) }).ToArray()
            };
        }

        public BaseValneVikReceive ExpectedOvulation()
        {
            var error = CheckCycle(Const.ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForExpectedOvul, Const.ErrorCodeAverageCycleIsOutOfRangeForExpectedOvul, false);
            return error ?? new ValneVikReceiveExpectedOvulation
            {
                OvulationList = Enumerable.Range(0, Const.MenstruationMaxCycleCount).Select(count => Ovulation(Recent.AddDays(averageCycle * count))).ToArray()
            };
        }

        public BaseValneVikReceive AverageCycle()
        {
            if (starts.Count == 0)
            {
                return Error(Const.ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForAverageCycle);
            }
            if (averageCycle == 0)
            {
                return Error(Const.ErrorCodeAllAverageCycleIsOutOfRangeForAverageCycle);
            }
            return new ValneVikReceiveAverageCycle { AverageCycle = averageCycle };
        }

        public BaseValneVikReceive PregnancyPossible(DateTime date)
        {
            var error = CheckCycle(Const.ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForPregnancyPossible, Const.ErrorCodeAverageCycleIsOutOfRangeForPregnancyPossible, true);
            if (error != null)
            {
                return error;
            }
            if (date < Recent)
            {
                return Error(Const.ErrorCodeTargetDateIsBeforeLatestMenstruation);
            }
            if (IsPastExpected)
            {
                return Error(Const.ErrorCodeTodayAndTargetDateIsOverExpectedMenstruationForPregnancyPossible);
            }
            return new ValneVikReceivePregnancyPossible { PregnancyPossible = PossibilityOn(date) };
        }

        public BaseValneVikReceive PregnancyPossiblePeriod()
        {
            var error = CheckCycle(Const.ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForPregnancyPossible, Const.ErrorCodeAverageCycleIsOutOfRangeForPregnancyPossible, true)
                ?? (IsPastExpected ? Error(Const.ErrorCodeTodayAndTargetDateIsOverExpectedMenstruationForPregnancyPossible) : null);
            if (error != null)
            {
                return error;
            }
            var periods = new List<ValneVikPregnancyPossiblePeriodList>();
            for (var start = Recent; start <= DateTime.Today.AddDays(90); start = start.AddDays(averageCycle))
            {
                var high = Ranges(start, "高い");
                if (high[high.Length - 1].End >= DateTime.Today)
                {
                    periods.Add(new ValneVikPregnancyPossiblePeriodList { High = high, SlightlyHigh = Ranges(start, "やや高い"), Medium = Ranges(start, "中"), Low = Ranges(start, "低い") });
                }
            }
            return new ValneVikReceivePregnancyPossiblePeriod { PregnancyPossibleList = periods.ToArray() };
        }

        public BaseValneVikReceive PregnancyPossibleByDateRange(DateTime from, DateTime to)
        {
            var error = CheckCycle(Const.ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForPregnancyPossible, Const.ErrorCodeAverageCycleIsOutOfRangeForPregnancyPossible, true);
            if (error != null)
            {
                return error;
            }
            var days = new List<ValneVikPregnancyPossiblePeriodRange>();
            for (var date = from; date <= to; date = date.AddDays(1))
            {
                var possibility = PossibilityOn(date);
                if (possibility != null)
                {
                    days.Add(new ValneVikPregnancyPossiblePeriodRange { Date = date, PregnancyPossible = possibility });
                }
            }
            return new ValneVikReceivePregnancyPossibleRange { PregnancyPossibleList = days.ToArray() };
        }

        public BaseValneVikReceive OvulationByDateRange(DateTime from, DateTime to)
        {
            var error = CheckCycle(Const.ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForExpectedOvul, Const.ErrorCodeAverageCycleIsOutOfRangeForExpectedOvul, false);
            if (error != null)
            {
                return error;
            }
            var cycleStarts = new List<DateTime>(starts);
            for (var start = Recent.AddDays(averageCycle); start <= to; start = start.AddDays(averageCycle))
            {
                cycleStarts.Add(start);
            }
            var days = cycleStarts.Select((start, i) => (ovulation: Ovulation(start), next: i + 1 < cycleStarts.Count ? cycleStarts[i + 1] : DateTime.MaxValue))
                .Where(cycle => cycle.ovulation >= from && cycle.ovulation <= to && cycle.ovulation < cycle.next)
                .Select(cycle => cycle.ovulation);
            return new ValneVikReceiveExpectedOvulation { OvulationList = days.ToArray() };
        }

        public BaseValneVikReceive PeriodStagePeriod()
        {
            var error = CheckCycle(Const.ErrorCodeNumberOfRegisteredMenstruationIsLessThanOneForPeriodStagePeriod, Const.ErrorCodeAllAverageCycleIsOutOfRangeForPeriodStagePeriod, true)
                ?? (IsPastExpected ? Error(Const.ErrorCodeTodayAndTargetDateIsOverExpectedMenstruationForPeriodStagePeriod) : null);
            if (error != null)
            {
                return error;
            }
            var periods = new List<ValneVikPeriodStagePeriodList>();
            for (var start = Recent; start <= DateTime.Today.AddDays(30); start = start.AddDays(averageCycle))
            {
                if (start.AddDays(averageCycle - 1) >= DateTime.Today)
                {
                    periods.Add(new ValneVikPeriodStagePeriodList { Stages = Stages(start).ToArray() });
                }
            }
            return new ValneVikReceivePeriodStagePeriod { PeriodList = periods.ToArray() };
        }

        private BaseValneVikReceive CheckCycle(int noMenstruationCode, int outOfRangeCode, bool isStage)
        {
            if (starts.Count == 0)
            {
                return Error(noMenstruationCode);
            }
            var isValid = isStage ? stageLogic.IsValidCycle(averageCycle) : averageCycle >= Const.MenstruationMinCycle && averageCycle <= Const.MenstruationMaxCycle;
            return isValid ? null : Error(outOfRangeCode);
        }

        private static BaseValneVikReceive Error(int code)
        {
            return new BaseValneVikReceive { ErrorCode = code.ToString(), ErrorDescription = "forecast not available (" + code + ")" };
        }

        private DateTime Ovulation(DateTime cycleStart)
        {
            return calculationLogic.CalculateOvulationDay(cycleStart, calculationLogic.CalculateMenstruationPeriod(cycleStart, averageCycle), averageCycle);
        }

        /// <summary>
        /// The stage table's eight stages of one cycle as the service's seven, the last two joined.
        /// </summary>
        private List<ValneVikPeriodStagePeriod> Stages(DateTime cycleStart)
        {
            var stages = new List<ValneVikPeriodStagePeriod>();
            var day = cycleStart;
            for (int i = 0; i < 8; i++)
            {
                int length = stageLogic.menstruationStage[averageCycle - Const.MenstruationStageMinCycleDay, i];
                if (i == 7)
                {
                    stages[6].End = stages[6].End.AddDays(length);
                }
                else
                {
                    stages.Add(new ValneVikPeriodStagePeriod { Start = day, End = day.AddDays(length - 1), PeriodStageNo = i + 1, PeriodStage = ((StageLogic.SevenStageType)(i + 1)).ToString() });
                }
                day = day.AddDays(length);
            }
            return stages;
        }

        private ValneVikPregnancyPossiblePeriod[] Ranges(DateTime cycleStart, string possibility)
        {
            var ranges = new List<ValneVikPregnancyPossiblePeriod>();
            foreach (var stage in Stages(cycleStart).Where(stage => Possibility[stage.PeriodStageNo] == possibility))
            {
                if (ranges.Count > 0 && ranges[ranges.Count - 1].End.AddDays(1) == stage.Start)
                {
                    ranges[ranges.Count - 1].End = stage.End;
                }
                else
                {
                    ranges.Add(new ValneVikPregnancyPossiblePeriod { Start = stage.Start, End = stage.End });
                }
            }
            return ranges.ToArray();
        }

        /// <summary>
        /// The possibility on a day, from the latest kept period on or before it; null outside any cycle.
        /// </summary>
        private string PossibilityOn(DateTime date)
        {
            var start = starts.LastOrDefault(start => start <= date);
            if (start == default)
            {
                return null;
            }
            while (start >= Recent && date > start.AddDays(averageCycle))
            {
                start = start.AddDays(averageCycle);
            }
            return Possibility[Math.Min((int)stageLogic.GetMenstruationStage(start, date, averageCycle), 7)];
        }
    }
}
