/*
 * Checks how BodyFacade splits a cycle into four coloured stages, each a list of date ranges with
 * a pregnancy-possibility label. Without a token the stages come from the stored period starts;
 * with one they come from the stored stage master. Fewer than two periods give no ranges.
 */
using BBTCore;
using static BBTCore.StageRangeDto;

namespace BBT.Tests;

public class BodyFacadeTests : DbTest
{
    /// <summary>
    /// Each range is reduced to its (duration text, possibility) pair, in the order the facade
    /// gives them, so one tuple array can be compared per stage.
    /// </summary>
    static (string, string)[] Ranges(BodyFacade facade, FourStageType stage) => facade.GetStagMenstruationPossibilityList(stage)
        .Select(r => (r.MenstruationPossibilityDuration, r.MenstruationPossibility)).ToArray();

    /// <summary>
    /// Expected duration text: both ends as MM/DD, joined by " - " and followed by " 頃". The ends
    /// are days counted from today.
    /// </summary>
    static string Range(int from, int to) => DateUtils.StringMMDDFromDate(D(from)) + " - " + DateUtils.StringMMDDFromDate(D(to)) + " 頃";

    [Fact]
    public void StageRangesFollowTheLastPeriodAndAverageCycle()
    {
        // Starts 28 days apart give an average cycle of 28. The four stages then cover days -12 to
        // 15, the day before the next period at -12 + 28 = 16.
        SavePeriods(-40, -12);
        var facade = new BodyFacade(new InfoDao());

        Assert.Equal(new[] { (Range(-12, -9), "低い"), (Range(-8, -5), "中") }, Ranges(facade, FourStageType.StageBlue));
        Assert.Equal(new[] { (Range(-4, 1), "高い") }, Ranges(facade, FourStageType.StagePink));
        Assert.Equal(new[] { (Range(2, 5), "高い"), (Range(6, 9), "やや高い") }, Ranges(facade, FourStageType.StageYellow));
        Assert.Equal(new[] { (Range(10, 15), "中") }, Ranges(facade, FourStageType.StageGreen));
        Assert.Equal(2, facade.GetStageTextList(FourStageType.StageBlue).Count);
        Assert.Empty(facade.GetStageTextList(FourStageType.StageNone));
    }

    [Fact]
    public void LinkedStageRangesComeFromTheStoredStages()
    {
        // Stage n starts on -17 + 4(n-1). The pink ranges -9..-6 and -5..-2 are stages 3 and 4. No
        // period is stored, so these ranges can only come from the master.
        SaveStages(-17);
        var facade = new BodyFacade(new InfoDao { Token = "t" });

        Assert.Equal(new[] { (Range(-9, -6), "やや高い"), (Range(-5, -2), "高い") }, Ranges(facade, FourStageType.StagePink));
    }

    [Fact]
    public void NoRangesWithFewerThanTwoPeriods()
    {
        SavePeriods(-12);

        Assert.Empty(Ranges(new BodyFacade(new InfoDao()), FourStageType.StageBlue));
    }
}
