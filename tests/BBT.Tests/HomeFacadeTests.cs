/*
 * Checks HomeFacade's forecast, alerts and current stage. Without a token these come from stored
 * period starts; with a token they come from the expected and stage masters.
 */
using BBTCore;
using static BBTCore.HomeFacade;

namespace BBT.Tests;

public class HomeFacadeTests : DbTest
{
    [Fact]
    public void ForecastsFromTheStoredPeriods()
    {
        SavePeriods(-40, -12);
        var facade = new HomeFacade(new InfoDao());

        var home = facade.LoadExpectedData(out var alert);

        Assert.Equal(MenstruationExpectedAlertType.None, alert);
        // Cycle 28 from -40 and -12 gives the next period at 16 and ovulation at 16 - 14 = 2.
        Assert.Equal((D(16), D(2), 28, 2), (home.NextMenstruation, home.NextOvulation, home.AverageCycle, home.MenstruationCount));
        Assert.Equal(MenstruationPossibilityType.High, home.PregnancyPossible);
        // Today falls in pink, which runs -4..1 for this cycle.
        Assert.Equal(StageRangeDto.FourStageType.StagePink, facade.getStage());
    }

    [Fact]
    public void AlertsWhenTheForecastCannotBeTrusted()
    {
        MenstruationExpectedAlertType Alert(params int[] starts)
        {
            // Periods are cleared before each case because the helper is called several times in
            // one test.
            new MenstruationLogic().DeleteAll();
            SavePeriods(starts);
            var home = new HomeFacade(new InfoDao()).LoadExpectedData(out var alert);
            if (starts.Length < 2)
            {
                // With under two periods the forecast is empty: NullDate, cycle 0, possibility
                // unknown.
                Assert.Equal((DateUtils.NullDate, 0, MenstruationPossibilityType.UnKnown), (home.NextMenstruation, home.AverageCycle, home.PregnancyPossible));
            }
            return alert;
        }

        Assert.Equal(MenstruationExpectedAlertType.NumberOfMenstruationIsShort, Alert(-12));
        // Cycle 50 and cycle 20 each give their own invalid-cycle alert. In the last case, cycle
        // 30 puts the next period at -10, already past.
        Assert.Equal(MenstruationExpectedAlertType.InvalidAverageCycle1, Alert(-60, -10));
        Assert.Equal(MenstruationExpectedAlertType.InvalidAverageCycle2, Alert(-30, -10));
        Assert.Equal(MenstruationExpectedAlertType.NextMenstruationOverToday, Alert(-70, -40));
    }

    [Fact]
    public void LinkedForecastAndStageComeFromTheServerMasters()
    {
        SavePeriods(-40, -18);
        // The expected master supplies the next period (today), ovulation (-14), the "やや高い" label
        // and cycle 22. It overrides the stored periods' 22-day gap.
        new ExpectedMasterLogic().SaveOrEdit(DateTime.Today, D(-14), "やや高い", D(-20), D(-15), 22);
        SaveStages(-17);
        var facade = new HomeFacade(new InfoDao { Token = "t" });

        var home = facade.LoadExpectedData(out var alert);

        Assert.Equal((DateTime.Today, D(-14), 22, MenstruationPossibilityType.MiddleHigh),
            (home.NextMenstruation, home.NextOvulation, home.AverageCycle, home.PregnancyPossible));
        Assert.Equal(MenstruationExpectedAlertType.NextMenstruationOverToday, alert);
        // Stage n starts on -17 + 4(n-1), so stage 5 covers -1..2, which includes today, and is
        // yellow.
        Assert.Equal(StageRangeDto.FourStageType.StageYellow, facade.getStage());
    }
}
