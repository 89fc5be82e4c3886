/*
 * Runs the app through the host to Home for a user past the first run, and checks the forecast
 * texts, the alert, menu navigation and a deep link.
 */
using BBT.Droid;
using BBTCore;

namespace BBT.Tests;

public class HomeTests : HostTest
{
    // A later start of a user past the first run, with no start-up prompt due.
    string StartAtHome(params string[] words)
    {
        // The first start only creates the preferences. The flags then mark the first run, Home
        // tutorial and stage dialog as done, so the restart lands on Home with no prompt.
        Start();
        WaitFor("activity PermissionActivity");
        SharedPreferencesManager.SaveInitialBoot(Host.Application, false);
        SharedPreferencesManager.SaveInitialStartOpenHome(Host.Application);
        SharedPreferencesManager.SaveIsStageSettingDialogBeShown(Host.Application, true);
        Restart(words);
        WaitFor("activity HomeActivity");
        return Run("screen");
    }

    [Fact]
    public void HomeShowsTheForecastAndStageOfTheStoredPeriods()
    {
        SavePeriods(-33, -5);

        var home = StartAtHome();

        // Starts 28 days apart: next period -5 + 28 = 23, ovulation 23 - 14 = 9.
        Assert.Contains("home_next_menstruation \"" + DateUtils.StringFromDateJapanFormat(D(23)) + "\"", home);
        Assert.Contains("home_next_ovulation \"" + DateUtils.StringFromDateJapanFormat(D(9)) + "\"", home);
        Assert.Contains("home_stage \"月経期\"", home);
        Assert.Contains("home_alert \"\" gone", home);
    }

    [Fact]
    public void OnePeriodShowsTheTooFewPeriodsAlert()
    {
        // A single start cannot give a cycle, so Home shows the too-few-periods alert and "--".
        SavePeriods(-5);

        var home = StartAtHome();

        Assert.Contains("home_alert \"生理日を2回以上記録すると予定日が表示されます。\"", home);
        Assert.Contains("home_next_menstruation \"--\"", home);
    }

    [Fact]
    public void MenuOpensAnEntryAndHomeClosesIt()
    {
        StartAtHome();

        Run("tap menu_actionbar_menu", "tap menu_graph");
        WaitFor("activity GraphActivity");
        Run("tap menu_actionbar_menu", "tap menu_home");

        // Going back to Home from the menu leaves only HomeActivity open.
        Assert.Equal(new[] { typeof(HomeActivity) }, Host.Activities.Select(a => a.GetType()));
    }

    [Fact]
    public void DeepLinkOpensTheGraphForALinkedUser()
    {
        StartAtHome();
        // A stored client token makes the user linked before the deep link arrives.
        SharedPreferencesManager.SaveClientToken(Host.Application, "user-" + Guid.NewGuid().ToString("N"));

        Run("intent jp.co.lorriria.bbt.luna://bbtgraph");

        WaitFor("activity GraphActivity");
    }
}
