/*
 * Checks InitialBootFacade on the database that DbTest prepares: a latest start plus a cycle
 * length is stored as two periods one cycle apart, newer saves replace the stored periods, and a
 * bad date changes nothing.
 */
using BBTCore;

namespace BBT.Tests;

public class InitialBootFacadeTests : DbTest
{
    [Fact]
    public void StoresTheLatestPeriodAndTheOneACycleBefore()
    {
        var facade = new InitialBootFacade();
        Assert.Null(facade.LoadRecentDate());
        Assert.True(facade.IsFulfillInputCondition());

        // With "28", a start at D(-3) also stores one at D(-3-28) = D(-31).
        facade.SaveMensAndCycle(DateUtils.StringFromDate(D(-3)), "28");

        Assert.Equal(DateUtils.StringFromDateJapanFormat(D(-3)), facade.LoadRecentDate());
        Assert.Equal(new[] { D(-31), D(-3) }, Starts());
        Assert.False(facade.IsFulfillInputCondition());
    }

    [Fact]
    public void NewPeriodsReplaceStoredOnesAndABadDateKeepsThem()
    {
        var facade = new InitialBootFacade();
        facade.SaveTwoMenstruationPeriod(D(-90), D(-60));
        facade.SaveTwoMenstruationPeriod(D(-2), D(-30));
        Assert.Equal(new[] { D(-30), D(-2) }, Starts());

        // The unparseable date throws FormatException, and the two stored periods must survive it.
        Assert.Throws<FormatException>(() => facade.SaveMensAndCycle("not a date", "28"));
        Assert.Equal(new[] { D(-30), D(-2) }, Starts());

        facade.DeleteMenstruatiion();
        Assert.Empty(Starts());
    }
}
