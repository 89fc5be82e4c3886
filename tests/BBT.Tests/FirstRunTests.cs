using BBT.Server;
using BBTCore;

namespace BBT.Tests;

public class FirstRunTests : HostTest
{
    // The picker of the date field `field` set to `day` and accepted.
    string PickDate(string field, int day) =>
        Run("tap " + field, "type custom_date_picker_picker " + D(day).ToString("yyyy-MM-dd"), "tap custom_date_picker_positive");

    // Waits for the app's worker threads until the screen shows the text.
    string ScreenWith(string text)
    {
        // Polls every 100 ms for up to ten seconds. "wait 0" lets pending UI work run before
        // "screen" prints the current view.
        for (var until = DateTime.Now.AddSeconds(10); ; Thread.Sleep(100))
        {
            var screen = Run("wait 0", "screen");
            // On timeout the last screen still goes through Assert.Contains, so the failure shows
            // what was on screen.
            if (screen.Contains(text) || DateTime.Now > until)
            {
                Assert.Contains(text, screen);
                return screen;
            }
        }
    }

    [Fact]
    public void FirstTimeSetupStoresBothPeriodsAndRegistersOnToHome()
    {
        using var server = new StandInServer().Start().UseInThisProcess();
        Start();
        WaitFor("activity PermissionActivity");
        Run("dialog positive", "tap permissiondecideBtn");
        WaitFor("activity StartSettingActivity");
        Run("tap notLoginMensButton");
        WaitFor("activity SelectFirstMenstruationActivity");
        PickDate("first_menstruation", -3);
        Run("tap next_button");
        WaitFor("activity SelectSecondMenstruationActivity");
        PickDate("second_menstruation", -31);
        Run("tap next_button");
        WaitFor("activity FirstFlowFinishActivity");

        // With the network off, registration shows error code 101. The periods chosen above are
        // already stored locally, as the next asserts show.
        Run("network off", "tap first_flow_register_button");
        Assert.Contains("（エラーコード：101）", Run("screen"));
        var boot = new InitialBootFacade();
        Assert.Equal(DateUtils.StringFromDateJapanFormat(D(-3)), boot.LoadRecentDate());
        Assert.False(boot.IsFulfillInputCondition());
        Assert.Equal(new[] { D(-31), D(-3) }, Starts());

        // Dismisses the error dialog and retries online, which opens the web login on the lnln
        // authentication path.
        Run("dialog positive", "network on", "tap first_flow_register_button");
        Assert.Contains("/web/authenticate/lnln?", WaitFor("activity LoginWebViewActivity"));
        // The sign-up page ends in the callback with the new account's token.
        Run("intent obterix://authcallback?client_token=user-" + Guid.NewGuid().ToString("N"));
        WaitFor("activity ValneVikAboutUseActivity");
        Run("tap start_Link_button");
        WaitFor("activity ValneVikCheckDataActivity");
        Run("tap merge_data_button");
        ScreenWith("custom_dialog_positive");
        Run("tap custom_dialog_positive");
        WaitFor("activity HomeActivity");
        var home = Run("screen");
        // The two starts are 28 days apart (-31 to -3), so the next period is -3 + 28 = 25.
        Assert.Contains("home_next_menstruation \"" + DateUtils.StringFromDateJapanFormat(D(25)) + "\"", home);
        Assert.Contains("ホームでは次の生理予定日", home);
        // Merging with the new account leaves the two stored starts unchanged.
        Assert.Equal(new[] { D(-31), D(-3) }, Starts());
    }

    [Fact]
    public void DateScreensRejectOldFutureAndRepeatedDates()
    {
        Start("SelectFirstMenstruationActivity");
        // Day -200 lies more than six months back and day 1 in the future; both are refused with a
        // toast. Cancelling the picker leaves Next disabled.
        Assert.Contains("toast 6ヶ月より前の日付は選択できません。", PickDate("first_menstruation", -200));
        Assert.Contains("toast 未来の日付は選択できません。", PickDate("first_menstruation", 1));
        Assert.Contains("next_button \"次へ\" disabled", Run("tap custom_date_picker_negative", "screen"));
        PickDate("first_menstruation", -3);
        Run("tap next_button");
        WaitFor("activity SelectSecondMenstruationActivity");

        // The second date may not equal the first (-3). After cancelling, the field is empty and
        // Next is disabled again.
        Assert.Contains("toast 直近の生理日と同じ日は選択できません。", PickDate("second_menstruation", -3));
        Assert.Contains("toast 6ヶ月より前の日付は選択できません。", PickDate("second_menstruation", -200));
        var screen = Run("tap custom_date_picker_negative", "screen");
        Assert.Contains("second_menstruation \"\"", screen);
        Assert.Contains("next_button \"次へ\" disabled", screen);
    }

    [Theory]
    [InlineData("companion 0", "LunaIDRegisterInLunaAppActivity")]
    [InlineData("companion 1", "LunaIDLoginInLunaAppActivity")]
    [InlineData("companion 0 113", "SelectFirstMenstruationActivity")]
    public void FirstTimeAsksTheCompanionAppWhichScreenFollows(string install, string next)
    {
        // Each companion command sets up the companion app for the host, and the test checks which
        // screen follows.
        Start("StartSettingActivity");
        Run(install, "tap notLoginMensButton");
        WaitFor("activity " + next);
    }

    [Fact]
    public void LaterStartAsksTheHopeStageOnceThenGoesHome()
    {
        Start();
        WaitFor("activity PermissionActivity");
        // A first run ended by the link flow, the tutorial already shown at Home.
        BBT.Droid.SharedPreferencesManager.SaveInitialBoot(Host.Application, false);
        BBT.Droid.SharedPreferencesManager.SaveInitialStartOpenHome(Host.Application);

        Restart();
        WaitFor("activity HopeStageSelectActivity");
        Assert.Contains("Button ok \"確定\" disabled", Run("screen"));
        Run("tap pregnance_layout", "tap ok");
        // Choosing pregnancy and confirming goes through the splash screen straight to Home and
        // stores the hope type.
        WaitFor("activity SplashActivity moveFastToHomeWithoutStartup=true");
        Assert.IsType<BBT.Droid.HomeActivity>(Host.TopActivity);
        Assert.Equal(ProfileDto.HopeTypeCode.Pregnancy, BBT.Droid.SharedPreferencesManager.GetHopeType(Host.Application));

        Restart();
        // WaitFor returns only lines after the previous match, so this checks the second restart
        // skipped the question.
        Assert.DoesNotContain("HopeStageSelectActivity", WaitFor("activity HomeActivity"));
    }
}
