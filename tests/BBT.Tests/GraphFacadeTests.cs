/*
 * Checks GraphFacade's per-day status and icons, forecast icons, period span and day deletion,
 * using records saved through RecordFacade and periods saved directly.
 */
using BBTCore;
using static BBTCore.StageRangeDto;

namespace BBT.Tests;

public class GraphFacadeTests : DbTest
{
    [Fact]
    public void DayStatusIconsAndReadingsOfRecordedDays()
    {
        var day = Record(-1, "36.5");
        day.Menstruation = day.Ovulation = true;
        day.LeukorrheaQuantity = 1;
        day.Comment = "c";
        new RecordFacade().SaveData(day);
        var sex = Record(-3, "36.45");
        sex.Sex = true;
        new RecordFacade().SaveData(sex);
        var graph = new GraphFacade(new InfoDao());

        var status = graph.LoadStatusData(D(-1));
        // "36.5" is returned as "36.50". A period on the day makes it a period start, and
        // leukorrhea quantity 1 sets Leukorrhea. Day -1 has no sex record.
        Assert.Equal(("36.50", "c", true, true, true, false), (status.Temperature, status.Comment, status.MenstruationStartDay, status.Ovulation, status.Leukorrhea, status.Sex));
        // Icons come in this order; any icon that is not memo, sex or ovulation is labelled
        // "condition" here.
        Assert.Equal(new[] { "memo", "ovulation", "condition" }, graph.GetIconPlotData(D(-1), D(-1))
            .Select(i => i.IsMemo ? "memo" : i.IsSex ? "sex" : i.IsOvulation ? "ovulation" : "condition"));
        // Only recorded days are listed: -3 and -1, not -2.
        Assert.Equal(new[] { D(-3), D(-1) }, new GraphLogic().GetTemperatureList(D(-3), D(-1)).Select(t => t.Day));
    }

    [Fact]
    public void ForecastIconsFromThreePeriodsAndAStoredPeriodSpan()
    {
        // Three starts 28 days apart: average 28, next period at -12 + 28 = 16. The stored span
        // -12..-8 marks the days of the last period.
        SavePeriods(-68, -40, -12);
        new MenstruationMasterLogic().SaveOrEdit(D(-12), D(-8));
        var graph = new GraphFacade(new InfoDao());

        var icons = graph.GetMestruationRelatedAreaData();

        Assert.Equal(D(16), icons.Single(i => i.IsExpectationMenstruationPeriod).Day);
        // AllMenstruationPeriod is end minus start: blue runs -12..-5, giving 7. Pink -4..1 gives
        // 5, yellow 2..9 gives 7 and green 10..15 gives 5, matching the stage ranges in
        // BodyFacadeTests.
        Assert.Equal(new[] { (D(-12), 7, FourStageType.StageBlue), (D(-4), 5, FourStageType.StagePink), (D(2), 7, FourStageType.StageYellow), (D(10), 5, FourStageType.StageGreen) },
            icons.Where(i => i.IsStartAllMenstruationPeriod).Select(i => (i.Day, i.AllMenstruationPeriod, i.MenstruationCategory)));
        // The coming fertile window, then the past one around the ovulation predicted from the two older periods.
        Assert.Equal(new[] { (D(-4), 6, 10), (D(-32), 6, 10) }, icons.Where(i => i.StartHighPregnantCapabilityPeriod)
            .Select(i => (i.Day, i.PeriodOvulationDayAndStartHighPregnantCapabilityPeriod, i.HighPregnantCapabilityPeriod)));
        // Period-start icons run newest first.
        Assert.Equal(new[] { D(-12), D(-40), D(-68) }, icons.Where(i => i.IsMenstruationPeriod).Select(i => i.Day));
        // The span's days come as start, end, then the days between from the end backward.
        Assert.Equal(new[] { D(-12), D(-8), D(-9), D(-10), D(-11) }, icons.Where(i => i.IsInMenstruationPeriod).Select(i => i.Day));
        var period = graph.GetPeriod();
        Assert.Equal((D(-12), D(16)), (period.RecentMenstruationDate, period.NextMenstruationPeriod));
    }

    [Fact]
    public void DeletingADayRemovesAllItsRecordsAndNoOtherDay()
    {
        var day = Record(-1, "36.5");
        day.Menstruation = day.Sex = true;
        day.Comment = "c";
        new RecordFacade().SaveData(day);
        new RecordFacade().SaveData(Record(-2, "36.7"));
        var graph = new GraphFacade(new InfoDao());

        // Deleting day -1 must clear its reading, comment, period and sex record at once.
        graph.DeleteAllData(D(-1));

        var status = graph.LoadStatusData(D(-1));
        // A day with no reading shows "--.--". Day -2 keeps its 36.70.
        Assert.Equal(("--.--", "", false, false), (status.Temperature, status.Comment, status.MenstruationStartDay, status.Sex));
        Assert.Equal("36.70", graph.LoadStatusData(D(-2)).Temperature);
    }
}
