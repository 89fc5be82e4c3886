/*
 * Drives the app's developer and mock screens through the host with command strings, then checks
 * shared preferences, the local temperature table and the records the per-test server keeps for a
 * user. Each test builds its own server and a random token, so server users never mix between
 * tests. StartAfterFirstRun gets through consent, writes the first-run flags, then restarts into
 * Home. Until polls the printed screen while worker threads finish, and Shows asserts on its
 * result. The analytics, referrer and ad tests read the lines that the third-party classes print
 * through the host.
 */
using BBT.Droid;
using BBT.Server;
using BBTCore;

namespace BBT.Tests;

// The developer screens, started as `am start` would, and what analytics, the install referrer and the ad slot are handed.
public class DebugTests : HostTest, IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each fact, so every test gets a freshly started server, and
    /// Dispose stops it.
    /// </summary>
    readonly StandInServer server = new StandInServer().Start().UseInThisProcess();
    /// <summary>
    /// This is unique per test, so the server user looked up with it holds only what this test
    /// sent.
    /// </summary>
    readonly string token = "user-" + Guid.NewGuid().ToString("N");

    public void Dispose() => server.Dispose();

    // A start after the first run, consent given; linked to the service with `token` when asked, its data not yet merged,
    // so that no sync of the start runs alongside the test's.
    void StartAfterFirstRun(bool linked = false)
    {
        Start();
        WaitFor("activity PermissionActivity");
        Run("dialog positive", "tap permissiondecideBtn");
        WaitFor("activity StartSettingActivity");
        var app = Host.Application;
        // These flags are written while StartSettingActivity is open and only take effect at
        // Restart, which keeps stored preferences, whereas Start deletes them.
        SharedPreferencesManager.SaveInitialBoot(app, false);
        SharedPreferencesManager.SaveInitialStartOpenHome(app);
        SharedPreferencesManager.SaveIsStageSettingDialogBeShown(app);
        if (linked)
        {
            SharedPreferencesManager.SaveClientToken(app, token);
        }
        Restart();
        WaitFor("activity HomeActivity");
    }

    // Waits for the app's worker threads until the screen is as wanted; returns the last screen.
    string Until(Func<string, bool> wanted)
    {
        // After ten seconds the last screen is returned rather than throwing, so the caller's
        // assertion reports what was actually shown.
        for (var until = DateTime.Now.AddSeconds(10); ; Thread.Sleep(100))
        {
            var screen = Run("screen");
            if (wanted(screen) || DateTime.Now > until)
            {
                return screen;
            }
        }
    }

    string Shows(string text)
    {
        var screen = Until(s => s.Contains(text));
        Assert.Contains(text, screen);
        return screen;
    }

    /// <summary>
    /// The date is typed as yyyy-MM-dd, so D(-4) becomes today minus four days in that form.
    /// </summary>
    void Pick(string button, DateTime date) =>
        Run("tap " + button, "type custom_date_picker_picker " + date.ToString("yyyy-MM-dd"), "tap custom_date_picker_positive");

    /// <summary>
    /// Rows are ordered by Day because Assert.Equal compares sequences in order.
    /// </summary>
    static List<Temperature> Temperatures() => new TemperatureLogic().GetWithRange(DateUtils.NullDate, DateTime.MaxValue).OrderBy(t => t.Day).ToList();

    #region debug and mock screens

    [Fact]
    public void DebugScreenShowsTheAccountUntilLogout()
    {
        StartAfterFirstRun(linked: true);
        Run("start BBT.Droid.DebugModeActivity", "tap showToken");
        Assert.Contains("dialog AlertDialog \"ClientToken\" \"" + token + "\"", Run("screen"));

        Run("dialog positive", "tap logout", "dialog positive", "tap showUid");
        Assert.Contains("\"I am currently a local user.\"", Run("screen"));
        Assert.Null(SharedPreferencesManager.GetClientToken(Host.Application));
    }

    [Fact]
    public void RandomTemperaturesAreStoredForEachDayOfTheRange()
    {
        // Start with words opens that activity directly, without the consent flow.
        Start("BBT.Droid.DebugModeActivity");
        // Equal dates insert nothing.
        Pick("tempset_startdate", D(-1));
        Pick("tempset_enddate", D(-1));
        Run("tap tempsetting");

        // The range is inclusive, so D(-4) to D(-2) stores three days, -4, -3 and -2, as asserted
        // below.
        Pick("tempset_startdate", D(-4));
        Pick("tempset_enddate", D(-2));
        Run("tap tempsetting");
        Shows("Random body temperature data has been introduced.");

        var stored = Temperatures();
        Assert.Equal(new[] { D(-4), D(-3), D(-2) }, stored.Select(t => t.Day));
        // InRange includes both bounds.
        Assert.All(stored, t => Assert.InRange(t.BasalBodyTemperature, 35.50m, 37.49m));
        Assert.All(stored, t => Assert.Equal("オムロン", t.ModelInfo));
    }

    [Fact]
    public void RandomTemperaturesOfALinkedUserReachTheService()
    {
        StartAfterFirstRun(linked: true);
        Run("start BBT.Droid.DebugModeActivity");
        Pick("tempset_startdate", D(-3));
        Pick("tempset_enddate", D(-2));
        Run("tap tempsetting");
        Shows("Random body temperature data has been introduced.");

        // Two inclusive days, D(-3) and D(-2), must both appear, in this order, among the server's
        // keys for the token.
        Assert.Equal(new[] { D(-3), D(-2) }, server.IdService.User(token).Bbt.Keys);
    }

    [Fact]
    public void SwitchingToTheTestAccountStoresItAndSyncs()
    {
        StartAfterFirstRun();
        Run("start BBT.Droid.DebugModeActivity", "tap changecharge");
        Shows("You are logged in with a paid account.");
        var app = Host.Application;
        Assert.Equal("YOUR_PAID_TEST_CLIENT_TOKEN", SharedPreferencesManager.GetClientToken(app));
        // The Uid must match the server user for that token, which shows the stored value came
        // back from the service.
        Assert.Equal(server.IdService.User("YOUR_PAID_TEST_CLIENT_TOKEN").Uid, SharedPreferencesManager.GetUid(app));
        Assert.True(SharedPreferencesManager.GetMergeValneVikDataCompleteFlag(app));
    }

    [Fact]
    public void ABrokenTokenGetsTheUnauthorizedDialogAtTheNextSync()
    {
        StartAfterFirstRun(linked: true);
        server.IdService.Forget("clienttoken");
        Run("start BBT.Droid.DebugModeActivity", "tap btnError", "dialog positive");
        // As the link flow ends; a return to Home syncs from then on.
        SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(Host.Application, true);
        Run("back");

        Shows("dialog AlertDialog \"認証エラー\"");
    }

    [Fact]
    public void MockLinkDataIsCreatedOnTheServiceListedAndDeleted()
    {
        StartAfterFirstRun(linked: true);
        // The service is called off the UI thread, which Android keeps free of the network.
        Thread? ui = null;
        var requestsOnUiThread = 0;
        // This captures the UI thread so that HTTP activities started on it can be counted.
        Host.TopActivity!.RunOnUiThread(() => ui = Thread.CurrentThread);
        // The listener counts only System.Net.Http activities whose start callback runs on the
        // captured UI thread.
        using var requests = new System.Diagnostics.ActivityListener
        {
            ShouldListenTo = source => source.Name == "System.Net.Http",
            Sample = (ref System.Diagnostics.ActivityCreationOptions<System.Diagnostics.ActivityContext> _) => System.Diagnostics.ActivitySamplingResult.AllData,
            ActivityStarted = _ => requestsOnUiThread += Thread.CurrentThread == ui ? 1 : 0,
        };
        System.Diagnostics.ActivitySource.AddActivityListener(requests);
        // With no destination chosen, saving shows a dialog and sends nothing.
        Run("start BBT.Droid.MockDevActivity", "tap mockDevDataMakeStartButton", "tap SaveButton");
        Assert.Contains("\"送り先が選択されていません\"", Run("screen"));

        Run("tap custom_dialog_positive", "tap SendTypeRadioGroup0", "tap MensDataAddButton", "tap MensDataAddButton",
            "tap BbtDataAddButton", "tap BBTSaveRadioGroup0", "tap HealtDataAddButton", "tap HealthSaveRadioGroup0",
            "tap CommentDataAddButton", "tap SaveRadioGroup0", "tap SaveButton");
        // Until gives up after ten seconds, so a dialog still showing fails here instead of
        // hanging.
        Assert.DoesNotContain("ProgressDialog", Until(screen => !screen.Contains("ProgressDialog")));
        var user = server.IdService.User(token);
        Assert.Equal(new[] { D(-30), D(0) }, user.Menstruations.Keys);
        // Range(-9, 10) yields -9 through 0, which is ten days ending today.
        Assert.Equal(Enumerable.Range(-9, 10).Select(D), user.Bbt.Keys);
        Assert.All(user.Bbt.Values, bbt => Assert.Equal(36.50m, bbt.Bbt));
        // Health records and sex flags go as daily events.
        Assert.Equal(user.Bbt.Keys, user.Events.Keys);
        Assert.All(user.Events.Values, dailyEvent => Assert.Equal(("1", "1"), (dailyEvent.Drink, dailyEvent.Sex)));

        Run("start BBT.Droid.MockShowLinkDataActivity", "tap btnShowValneVikMens");
        // Shows waits for any numbered line, and the next two checks pin the count at exactly two,
        // matching the two menstruation records.
        var listed = Shows("件目:");
        Assert.Contains("2件目:", listed);
        Assert.DoesNotContain("3件目:", listed);

        Run("back", "tap DeleteButton");
        Assert.DoesNotContain("ProgressDialog", Until(screen => !screen.Contains("ProgressDialog")));
        // user was fetched before DeleteButton was tapped, so these checks rely on its collections
        // reflecting the later deletions.
        Assert.Empty(user.Menstruations);
        Assert.Empty(user.Bbt);
        Assert.Empty(user.Events);
        // If ui were null, no thread would ever equal it, so the zero count below would prove
        // nothing.
        Assert.NotNull(ui);
        Assert.Equal(0, requestsOnUiThread);
    }

    [Fact]
    public void MockErrorScreenMapsTheCodeOfEachButton()
    {
        Start("BBT.Droid.MockDevActivity");
        Run("tap mockDevErrorApiStartButton", "tap errorInvalidToken");
        Assert.Contains("TextView textViewStatus \"InvalidClientToken\"", Run("screen"));

        Run("tap errorNone");
        Assert.Contains("TextView textViewStatus \"None\"", Run("screen"));
    }

    [Fact]
    public void MockFlowStateScreenFlipsTheLinkFlags()
    {
        StartAfterFirstRun(linked: true);
        Run("start BBT.Droid.MockDevActivity", "tap mockDevLLFlowStateStartButton", "tap btnToggle", "tap btnMergeFlag");
        var app = Host.Application;
        Assert.Equal(ValneVikInitFlowType.NewAndUpdatLogineUser, SharedPreferencesManager.GetValneVikInitFlowType(app));
        Assert.True(SharedPreferencesManager.GetMergeValneVikDataCompleteFlag(app));

        Run("tap btnClearValneVikID");
        Assert.Contains("TextView tvClearValneVikID \"ない\"", Run("screen"));
        Assert.Null(SharedPreferencesManager.GetClientToken(app));
        Assert.NotNull(SharedPreferencesManager.GetTemporaryUid(app));
    }

    [Fact]
    public void MockThermoSyncScreenResetsTheDateAndPromptFlags()
    {
        Start();
        var app = Host.Application;
        // Non-default values are stored first so that each reset is observable.
        SharedPreferencesManager.SaveLastThermoSyncDate(app, D(-1));
        SharedPreferencesManager.SaveDisplayCountNotifyThermoSyncView(app, 2);
        SharedPreferencesManager.SaveShowNotifyThermoSyncViewFlag(app, false);
        Run("start BBT.Droid.MockDevActivity", "tap mockDevLastThermoSyncButton", "tap lastThermoDeleteDateButton", "tap lastThermoClearNotifyFlag");

        Assert.Equal(DateTime.MinValue, SharedPreferencesManager.GetLastThermoSyncDate(app));
        Assert.Equal(NotifyThermoSyncDisplayDefinition.THERMO_SYNC_VIEW_DISPLAY_NONE, SharedPreferencesManager.GetDisplayCountNotifyThermoSyncView(app));
        Assert.True(SharedPreferencesManager.GetShowNotifyThermoSyncViewFlag(app));
    }

    #endregion

    #region analytics, install referrer, ads

    [Fact]
    public void OpeningAScreenSendsItsPageViewAfterConsent()
    {
        Start();
        WaitFor("activity PermissionActivity");
        Run("dialog positive", "tap permissiondecideBtn");

        // WaitFor moves its mark past this line and returns everything printed since the previous
        // wait, so the track event printed before it is still in sent.
        var sent = WaitFor("analytics event screen_view screen_name=ログイン確認 screen_class=StartSettingActivity");
        Assert.Contains("analytics event track_event category=初回起動 action=クリック label=初回起動_同意して利用", sent);
    }

    [Fact]
    public void NothingIsSentWithoutConsent()
    {
        Start();
        WaitFor("activity PermissionActivity");

        // The wait gives worker threads time to print before the check.
        Assert.DoesNotContain("analytics event", Run("start BBT.Droid.StartSettingActivity", "wait 300"));
    }

    [Fact]
    public void TheInstallReferrerIsHandedOnOnce()
    {
        // InstallReferrerClient.StartConnection reads this variable; it is cleared in finally so
        // other tests get the default organic referrer.
        Environment.SetEnvironmentVariable("BBT_INSTALL_REFERRER", "utm_source=clinic&utm_campaign=spring");
        try
        {
            Start();
            WaitFor("analytics campaign com.android.vending.INSTALL_REFERRER referrer=utm_source=clinic&utm_campaign=spring");
        }
        finally
        {
            Environment.SetEnvironmentVariable("BBT_INSTALL_REFERRER", null);
        }
        Assert.True(Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Host.Application).GetBoolean("CheckedInstallReferrerFlag", false));

        // Run with no commands drains pending output, so the next check sees only what the restart
        // prints.
        Run();
        // Restart keeps preferences, so the stored flag stays set and the referrer must not be
        // handed on again.
        Assert.DoesNotContain("analytics campaign", Restart() + Run("wait 500"));
    }

    [Fact]
    public void TheSettingsBannerRequestCarriesStageAndUsePeriod()
    {
        // The three periods start 58, 30 and 2 days ago.
        SavePeriods(-58, -30, -2);
        StartAfterFirstRun();
        SharedPreferencesManager.SaveDownLoadTime(Host.Application, D(-60));

        var request = Run("start BBT.Droid.SettingActivity");
        // The trailing space ensures the matched value is not just the prefix of a longer one.
        Assert.Contains("ad request t_note_app_position=setting_bottom t-note_c=Blue ", request);
        Assert.Contains(" t-note_d=Over60Days ", request);
    }

    #endregion
}
