using System.Reflection;
using Android.Host;
using System.Text.RegularExpressions;
using BBT.Droid;
using BBT.Server;
using BBTCore;

namespace BBT.Tests;

// The data link from sign-in on through the host, against the server stand-in.
public class LinkTests : HostTest, IDisposable
{
    /// <summary>
    /// The key of the period-upload route in server.Routes, with the literal {version} placeholder;
    /// AMergeCutOffInThePeriodUploadLeadsToTheRepair swaps its handler.
    /// </summary>
    const string PeriodEntry = "/consumer/api/fw/{version}/menstruation/entry";
    readonly StandInServer server = new StandInServer().Start().UseInThisProcess();
    readonly string token = "user-" + Guid.NewGuid().ToString("N");

    public LinkTests()
    {
        new BbtMasterLogic().DeleteAll();
        new DailyMemoMasterLogic().DeleteAll();
        new DailyPlanMasterLogic().DeleteAll();
        new DailyHealthMasterLogic().DeleteAll();
        new ValneVikFacade(new InfoDao()).ResetLastModifiedDate();
        MergeFlowDataManager.Release();
        // Host tests share one process: screens an earlier test left open would still count as open for the link's next screen.
        foreach (var screen in new[] { typeof(SettingActivity), typeof(RecordActivity), typeof(MedicoActivity), typeof(ColumnWebViewActivity), typeof(ClinicSearchActivity), typeof(LocalGovAreaActivity) })
        {
            // DeclaredOnly means the property has to be declared on that exact type. If it is
            // missing, the "!" leads to a NullReferenceException in the constructor.
            screen.GetProperty("IsValidActivity", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)!.SetValue(null, false);
        }
    }

    // The app's worker threads end before the next test's fresh start clears the preferences.
    public void Dispose()
    {
        Host?.Execute("wait 1000");
        server.Dispose();
    }

    StandInUser Account => server.IdService.User(token);

    string Callback => "obterix://authcallback?client_token=" + token;

    void AccountPeriods(params DateTime[] starts)
    {
        foreach (var start in starts)
        {
            // Each seeded period ends four days after it starts. The Menstruation timestamp is
            // bumped after the loop so the account reports a change.
            Account.Menstruations[start] = new ValneVikMenstruation { Start = start, End = start.AddDays(4) };
        }
        Account.LastModified["Menstruation"] = DateTime.UtcNow;
    }

    void AccountTemperatures(params (int day, decimal bbt)[] days)
    {
        foreach (var (day, bbt) in days)
        {
            Account.Bbt[D(day)] = new ValneVikBbt { Date = D(day), Bbt = bbt };
        }
        Account.LastModified["Bbt"] = DateTime.UtcNow;
    }

    static void SaveTemperatures(params (int day, string temperature)[] days)
    {
        foreach (var (day, temperature) in days)
        {
            // Saving through RecordFacade runs the same checks as the record screen, so the
            // temperatures must be valid strings.
            new RecordFacade().SaveData(Record(day, temperature));
        }
    }

    /// <summary>
    /// Reads every stored temperature from DateUtils.NullDate to DateTime.MaxValue, sorted by day,
    /// as tuples that compare by value against the expected arrays.
    /// </summary>
    static List<(DateTime, decimal)> Temperatures() => new TemperatureLogic().GetWithRange(DateUtils.NullDate, DateTime.MaxValue)
        .Select(t => (t.Day, t.BasalBodyTemperature)).OrderBy(t => t.Item1).ToList();

    // Day `day` of the month `back` months before this one.
    static DateTime M(int back, int day) => new DateTime(DateTime.Today.Year, DateTime.Today.Month, day).AddMonths(-back);

    string Text(int id) => Host.Application.GetString(id);

    static void Until(Func<bool> done)
    {
        for (var until = DateTime.Now.AddSeconds(10); !done(); Thread.Sleep(100))
        {
            // Checked only while done() is false. Once 10 s have passed, the test fails with the
            // current screen dump.
            Assert.True(DateTime.Now < until, "timed out on:\n" + AndroidHost.Current.Screen());
        }
    }

    // Polls the screen until it shows the text (a dialog a worker thread opens prints no line).
    string ScreenWith(string text)
    {
        var screen = "";
        // The assignment inside the lambda keeps the last screen that was read, so callers can
        // assert on the screen that matched.
        Until(() => (screen = Run("screen")).Contains(text));
        return screen;
    }

    // A first start through consent and the login choice; the sign-in page's callback carries the token; "start" on the link page.
    void SignInOnFirstStart()
    {
        Start();
        WaitFor("activity PermissionActivity");
        Run("dialog positive", "tap permissiondecideBtn");
        WaitFor("activity StartSettingActivity");
        Run("tap loginMensButton");
        WaitFor("activity LoginWebViewActivity");
        Run("url " + Callback);
        WaitFor("activity ValneVikAboutUseActivity");
        Run("tap start_Link_button");
    }

    // The "sync finished" dialog, then Home.
    void FinishSync()
    {
        ScreenWith(Text(Resource.String.msg_login_info6));
        Run("tap custom_dialog_positive");
        WaitFor("activity HomeActivity");
    }

    #region jobs

    [Fact]
    public void APhoneSendsItsDataToAnEmptyAccount()
    {
        // Data only on the phone, so the check page must show FetchDataFromValneVik=false and the
        // merge sends it to the empty account.
        SavePeriods(-70, -42, -14);
        SaveTemperatures((-2, "36.40"), (-1, "36.75"));

        SignInOnFirstStart();
        WaitFor("activity ValneVikCheckDataActivity FetchDataFromValneVik=false");
        Run("tap merge_data_button");
        FinishSync();

        Assert.Equal(new[] { D(-70), D(-42), D(-14) }, Account.Menstruations.Keys);
        Assert.Equal(new[] { (D(-2), 36.40m), (D(-1), 36.75m) }, Account.Bbt.Values.Select(b => (b.Date, b.Bbt)));
        Assert.True(SharedPreferencesManager.GetMergeValneVikDataCompleteFlag(Host.Application));
    }

    [Fact]
    public void AFreshPhoneTakesTheAccountsDataAndPullsAServerChangeOnResume()
    {
        AccountPeriods(D(-70), D(-42), D(-14));
        AccountTemperatures((-1, 36.50m));

        SignInOnFirstStart();
        WaitFor("activity ValneVikCheckDataActivity FetchDataFromValneVik=true");
        Run("tap merge_data_button");
        FinishSync();

        // Starts at -70, -42 and -14 are 28 days apart, so the next period is D(-14 + 28) = D(14).
        Assert.Contains("home_next_menstruation \"" + D(14).ToString("yyyy年MM月dd日") + "\"", Run("screen"));
        Assert.Equal(new[] { D(-70), D(-42), D(-14) }, Starts());
        Assert.Equal(new[] { (D(-1), 36.50m) }, Temperatures());

        // A period added on the account after the link. Leaving the app through an external intent
        // and coming back resumes it, which has to pull this change; the test waits for the app's
        // sync-finished flag and expects D(-98) as the earliest start.
        AccountPeriods(D(-98));
        Run("tap custom_dialog_positive", "intent https://www.example.com/", "back");
        Until(() => ((BbtApplication)Host.Application).FinishSyncValneVikFlg.IsSyncFinish);
        Assert.Equal(D(-98), Starts()[0]);
    }

    [Fact]
    public void ALinkedAccountPastItsNextPeriodShowsTheOverdueAlertAndTheDate()
    {
        // Starts 28 days apart put the next period at D(-40 + 28) = D(-12), which is already past,
        // so Home must show the overdue alert with that date.
        SavePeriods(-68, -40);

        SignInOnFirstStart();
        WaitFor("activity ValneVikCheckDataActivity FetchDataFromValneVik=false");
        Run("tap merge_data_button");
        FinishSync();

        var home = Run("screen");
        Assert.Contains("home_alert \"" + Text(Resource.String.home_alert_over_today) + "\"", home);
        Assert.Contains("home_next_menstruation \"" + DateUtils.StringFromDateJapanFormat(D(-12)) + "\"", home);
    }

    [Fact]
    public void BothSidesWithDataMergeThroughTheWizard()
    {
        // The account's starts are five days before the phone's. Temperatures overlap only on
        // D(-2), with 36.30 on the account and 36.60 on the phone.
        AccountPeriods(D(-75), D(-47), D(-19));
        AccountTemperatures((-3, 36.20m), (-2, 36.30m));
        SavePeriods(-70, -42, -14);
        SaveTemperatures((-2, "36.60"), (-1, "36.70"));
        Start();
        WaitFor("activity PermissionActivity");
        Run("dialog positive", "tap permissiondecideBtn");
        WaitFor("activity StartSettingActivity");
        // After consent, clearing initial boot and restarting reaches Home, so the link starts
        // from there. Because both sides hold data, it opens the merge wizard.
        SharedPreferencesManager.SaveInitialBoot(Host.Application, false);
        Restart();
        WaitFor("activity HomeActivity");

        Run("intent " + Callback, "tap start_Link_button");
        WaitFor("activity ValneVikMergeMenstruationActivity");
        var rows = Run("screen").Split('\n').Where(l => l.Contains("valnevik_merge_cell_")).ToList();
        // For each wanted start, the button index is its position among that side's rows, found by
        // the row text beginning with the date. The choice is D(-75) and D(-47) from the account
        // and D(-14) from the phone.
        foreach (var (start, side) in new[] { (D(-75), "link"), (D(-47), "link"), (D(-14), "app") })
        {
            var buttons = rows.Where(l => l.Contains("cell_" + side + "_button")).ToList();
            Run("tap valnevik_merge_cell_" + side + "_button#" + buttons.FindIndex(l => l.Contains("\"" + start.ToString("yyyy/MM/dd"))));
        }
        Run("tap valnevik_mens_save_button");
        WaitFor("activity ValneVikMergeDataConfirmActivity MergeDataType=0");
        // A period row has no dialog: tapping it does nothing.
        Assert.DoesNotContain("crash", Run("tap valnevik_merge_confirm_row_content#0"));
        // Each type forward; temperatures are on both sides and the app's are sent.
        while (Host.TopActivity is not ValneVikMergeAllDataConfirmActivity)
        {
            var screen = Run("screen");
            // Taps whichever of the three buttons the screen shows. The spaces around the id stop
            // one id matching inside a longer one. The loop then waits for any merge screen until
            // the final confirm appears.
            Run("tap " + new[] { "valnevikmergedata_select_checkedbutton", "valnevikmergedata_confirm_next_button", "next_button" }.First(id => screen.Contains(" " + id + " ")));
            WaitFor("activity ValneVikMerge");
        }
        Run("tap start_merge_data_button");
        Until(() => Host.TopActivity is HomeActivity);

        var merged = new[] { D(-75), D(-47), D(-14) };
        Assert.Equal(merged, Account.Menstruations.Keys);
        Assert.Equal(merged, Starts());
        // D(-3) exists only on the account. On D(-2) the phone's 36.60 replaces the account's
        // 36.30, and both sides must end up with the same three days.
        var temperatures = new[] { (D(-3), 36.20m), (D(-2), 36.60m), (D(-1), 36.70m) };
        Assert.Equal(temperatures, Temperatures());
        Assert.Equal(temperatures, Account.Bbt.Values.Select(b => (b.Date, b.Bbt)));
    }

    #endregion

    #region checks the jobs rest on

    [Fact]
    public void ThePeriodChoiceTakesAtMostTwelveAndNoFewerWhileTheAccountHasTwelve()
    {
        // Twelve account starts on the first of the months 2 to 13 back, and one phone start on
        // the first of last month. The sync is run directly through the facade and the merge-flow
        // flag is set, so the wizard can be opened on its own.
        AccountPeriods(Enumerable.Range(2, 12).Select(back => M(back, 1)).ToArray());
        new MenstruationLogic().SaveOrEdit(new List<DateTime> { M(1, 1) });
        Assert.Equal(ValneVikExecuteResult.Success, new ValneVikFacade(new InfoDao { Token = token }).SynchronizeWithValneVikData(true));
        MergeFlowDataManager.Instance.Data.IsMegeFlowFromLastConfirm = true;
        Start("ValneVikMergeMenstruationActivity");

        // Rows newest first: the app's period alone, then the account's twelve.
        Run("tap valnevik_mens_save_button");
        // Saving with nothing chosen gives the none-selected message. After two account rows,
        // saving gives the below-twelve message. Ten more rows, #3 to #12, reach twelve and
        // trigger that message, which the negative button dismisses.
        ScreenWith(Text(Resource.String.valnevik_mergeflow_common_data_is_not_be_selected_dialog_message));
        Run("tap custom_dialog_positive", "tap valnevik_merge_cell_link_button#1", "tap valnevik_merge_cell_link_button#2", "tap valnevik_mens_save_button");
        ScreenWith(Text(Resource.String.valnevik_mergeflow_data_select_data_is_below_twelve_message));
        Run("tap custom_dialog_positive");
        Run(Enumerable.Range(3, 10).Select(n => "tap valnevik_merge_cell_link_button#" + n).ToArray());
        ScreenWith(Text(Resource.String.valnevik_mergeflow_data_select_twelve_data_select_message));
        Run("tap custom_dialog_negative", "tap valnevik_merge_cell_app_button#0");

        // Choosing the phone's row as a thirteenth gives the over-twelve message. That row stays
        // off, and exactly twelve buttons remain on.
        var screen = ScreenWith(Text(Resource.String.valnevik_mergeflow_data_select_data_over_twelve_message));
        Assert.Contains("valnevik_merge_cell_app_button \"" + M(1, 1).ToString("yyyy/MM/dd") + "\" off", screen);
        Assert.Equal(12, Regex.Matches(screen, "_button \"[^\"]*\" on").Count);

        Run("tap custom_dialog_positive", "back");
        // Going back with choices made asks to discard them. Confirming closes the wizard, and the
        // host has no top activity left.
        ScreenWith(Text(Resource.String.valnevik_mergeflow_common_data_selected_discard_confirm_message));
        Run("tap custom_dialog_positive");
        Assert.Null(Host.TopActivity);
    }

    [Fact]
    public void AnErrorAnswerOffersRetryOnlyForMaintenanceOrServerErrors()
    {
        AccountPeriods(D(-14));
        Start(Callback);
        WaitFor("activity ValneVikAboutUseActivity");

        server.IdService.Failure = "2";
        Run("tap start_Link_button");
        // Failure "2" gives a dialog without a retry button; the negative button returns to the
        // link page. Failure "1" shows the maintenance text with retry. Once the failure is
        // cleared, retry goes on to the check page, fetching because the account holds a period.
        Assert.Contains("custom_dialog_positive \"\" gone", ScreenWith("（エラーコード：2）"));
        Run("tap custom_dialog_negative");
        Until(() => Host.TopActivity is ValneVikAboutUseActivity);

        server.IdService.Failure = "1";
        Run("tap start_Link_button");
        Assert.Contains("custom_dialog_positive \"" + Text(Resource.String.btn_retry) + "\"", ScreenWith("メンテナンス中"));
        server.IdService.Failure = null;
        Run("tap custom_dialog_positive");
        WaitFor("activity ValneVikCheckDataActivity FetchDataFromValneVik=true");
    }

    [Fact]
    public void AMergeCutOffInThePeriodUploadLeadsToTheRepair()
    {
        AccountPeriods(D(-40));
        SavePeriods(-12);
        Start(Callback);
        WaitFor("activity ValneVikAboutUseActivity");
        // The sync and the chosen periods are set up directly, so the sync loading screen can be
        // started in its mode 2 without going through the wizard.
        Assert.Equal(ValneVikExecuteResult.Success, new ValneVikFacade(new InfoDao { Token = token }).SynchronizeWithValneVikData(true));
        MergeFlowDataManager.Instance.Data.SelectedMenstruationData = new List<MenstruationMaster> { new MenstruationMaster { Start = D(-40), End = D(-36) }, new MenstruationMaster { Start = D(-12) } };
        var entry = server.Routes[PeriodEntry];
        // The old handler is kept so it can be restored. Until then, every period upload gets a
        // 500 with error 99, so the account stays empty and the app offers the repair.
        server.Routes[PeriodEntry] = request => (500, "{\"error\":\"99\",\"error_description\":\"server error\"}");

        Run("start ValneVikSyncLoadingActivity loadingType=2");
        ScreenWith(Text(Resource.String.valnevik_data_repair_notify_dialog_msg));
        Assert.Empty(Account.Menstruations);

        // With the route restored, the repair screen uploads both chosen starts and then returns
        // to the link page.
        server.Routes[PeriodEntry] = entry;
        Run("tap custom_dialog_positive");
        WaitFor("activity ValneVikMergeMenstruationDataRepairActivity");
        Until(() => Host.TopActivity is ValneVikAboutUseActivity);
        Assert.Equal(new[] { D(-40), D(-12) }, Account.Menstruations.Keys);
    }

    #endregion
}
