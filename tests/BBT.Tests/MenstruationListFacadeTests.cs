/*
 * Checks MenstruationListFacade's rows and average interval. With no token they are built from the
 * phone's own starts: saving or moving onto a taken date is refused, and at most twelve rows are
 * listed. With a token they come from the server-side masters and the expected-data record.
 */
using BBTCore;

namespace BBT.Tests;

public class MenstruationListFacadeTests : DbTest
{
    /// <summary>
    /// Each row as (start, interval). The tests show rows newest first, with each interval counted
    /// in days back to the next older start.
    /// </summary>
    static (DateTime, int)[] Rows(MenstruationListFacade facade) =>
        facade.GetDtoList().Select(d => (d.StartDate, d.MenstruationInterval)).ToArray();

    [Fact]
    public void AddsChangesAndDeletesPeriodsButNeverOntoATakenDate()
    {
        var facade = new MenstruationListFacade(new InfoDao());
        // D(-30) gets 30, the days back to D(-60). The oldest row gets 0, and saving D(-60) a
        // second time is refused.
        Assert.True(facade.SaveMenstruation(D(-60)));
        Assert.True(facade.SaveMenstruation(D(-30)));
        Assert.False(facade.SaveMenstruation(D(-60)));
        Assert.Equal(new[] { (D(-30), 30), (D(-60), 0) }, Rows(facade));
        Assert.Equal(30, facade.GetAvarageMenstruationInterval());

        Assert.True(facade.ModifyMenstruation(D(-30), D(-32)));
        // D(-32) is already taken, so moving D(-60) there is refused and the list stays as it is.
        Assert.False(facade.ModifyMenstruation(D(-60), D(-32)));
        Assert.Equal(new[] { (D(-32), 28), (D(-60), 0) }, Rows(facade));

        facade.DeleteMenstruation(D(-60));
        Assert.Equal(new[] { (D(-32), 0) }, Rows(facade));
        Assert.Equal(0, facade.GetAvarageMenstruationInterval());
    }

    [Fact]
    public void ListsAtMostTwelvePeriods()
    {
        // Thirteen starts from today back to D(-336), 28 days apart. Only twelve rows are listed,
        // and the twelfth, D(-308), still gets 28 because the thirteenth start exists.
        SavePeriods(Enumerable.Range(0, 13).Select(i => -28 * i).ToArray());
        var rows = Rows(new MenstruationListFacade(new InfoDao()));
        Assert.Equal(12, rows.Length);
        Assert.Equal((D(-308), 28), rows[11]);
    }

    [Fact]
    public void LinkedListAndAverageComeFromTheServerMasters()
    {
        var masters = new MenstruationMasterLogic();
        masters.SaveOrEdit(D(-40), D(-35));
        masters.SaveOrEdit(D(-12), D(-8));
        // A non-empty token makes the facade read the master tables. Its average stays 0 until an
        // expected record holding 29 is saved.
        var facade = new MenstruationListFacade(new InfoDao { Token = "t" });
        Assert.Equal(0, facade.GetAvarageMenstruationInterval());

        new ExpectedMasterLogic().SaveOrEdit(D(16), D(2), "高い", D(-4), D(6), 29);

        Assert.Equal(new[] { (D(-12), D(-8), 28), (D(-40), D(-35), 0) },
            facade.GetDtoList().Select(d => (d.StartDate, d.EndDate, d.MenstruationInterval)));
        Assert.Equal(29, facade.GetAvarageMenstruationInterval());
    }
}
