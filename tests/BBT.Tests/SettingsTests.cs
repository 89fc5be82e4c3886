/*
 * Drives the app's settings and start-up flows through HostTest's command words, reading the text
 * that Run and WaitFor return and the stored preferences. StartAtHome brings the app to a later,
 * non-first start on HomeActivity, with a callback that writes extra state before the restart.
 * OpenSettings builds on it to reach SettingActivity. Tests cover forecast and wake-up alarms, the
 * passcode lock and how it holds the start-up chain, hope-stage choice and sync, and version
 * checks against an in-process server. Most tests need their state written before Restart, so the
 * chain reads it on the way up.
 */
using System.Globalization;
using BBT.Droid;
using BBT.Server;
using BBTCore;
using SYSAFEN.Droid;

namespace BBT.Tests;

public class SettingsTests : HostTest
{
    // A later start past the first run with no start-up prompt due, and what the callback stores; the
    // first boot opens a screen that starts no return chain, so none of it runs with half the state.
    void StartAtHome(Action<Android.Content.Context>? stored = null, params string[] words)
    {
        Start("SettingInfoActivity");
        WaitFor("activity SettingInfoActivity");
        // These three flags mark the first run as done, home already opened and the stage prompt
        // as already shown, so the restart goes straight to HomeActivity.
        SharedPreferencesManager.SaveInitialBoot(Host.Application, false);
        SharedPreferencesManager.SaveInitialStartOpenHome(Host.Application);
        SharedPreferencesManager.SaveIsStageSettingDialogBeShown(Host.Application, true);
        // The callback runs after the defaults, so a test can override one of them; the
        // stage-prompt test sets the shown flag back to false here.
        stored?.Invoke(Host.Application);
        // Extra words go to Restart as they are; the graph-link test passes a deep link this way.
        Restart(words);
        WaitFor("activity HomeActivity");
    }

    void OpenSettings()
    {
        StartAtHome();
        Run("tap menu_actionbar_menu", "tap menu_setting");
        WaitFor("activity SettingActivity");
    }

    // The server stand-in in use, with one announcement for today that the start-up chain shows.
    static StandInServer ServerWithAnAnnouncement()
    {
        // Callers wrap the result in using, so the server is disposed when the test ends.
        var server = new StandInServer().Start().UseInThisProcess();
        // The local announcement store is emptied before the server gets its one entry, which runs
        // from today, D(0), to tomorrow, D(1).
        new InformationDao().Delete();
        server.Site.Information.Add(new InformationData { Id = 1, StartDay = D(0), EndDay = D(1), Title = "Title 1", Message = "Message 1" });
        return server;
    }

    /// <summary>
    /// Invariant culture and minute precision, so the text matches the alarm lines that the
    /// "alarms" command prints.
    /// </summary>
    static string Day(DateTime time) => time.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);

    [Fact]
    public void PeriodNotificationSwitchSchedulesTheForecastAlarmAndOffCancelsIt()
    {
        // Two starts 28 days apart (day -48 and day -20), which put the next forecast 28 days
        // after -20, at D(8).
        SavePeriods(-48, -20);
        OpenSettings();

        var on = Run("notifications on", "check isshow_menstruation_plan_alarm on", "alarms");
        // Alarm 1 is due at 09:00 on D(8) and goes to ForecastAlarmReceiver.
        Assert.Contains("alarm 1 " + Day(D(8).AddHours(9)) + " broadcast ForecastAlarmReceiver alarmId=1", on);
        // The stored notification date is the day alone, without the 09:00.
        Assert.Equal(D(8), SharedPreferencesManager.GetMenstruationNotificationDate(Host.Application));
        Assert.Contains("notification 1 予定日のお知らせ: 今日は生理予定日です。", Run("fire 1"));

        // Switching it off cancels alarm 1 and resets the stored date to DateUtils.NullDate.
        Run("check isshow_menstruation_plan_alarm on", "check isshow_menstruation_plan_alarm off");
        Assert.Contains("no alarms", Run("alarms"));
        Assert.Equal(DateUtils.NullDate, SharedPreferencesManager.GetMenstruationNotificationDate(Host.Application));
    }

    [Fact]
    public void NoForecastSetsNoAlarmAndReschedulingFollowsTheDataAndTheSystemSwitch()
    {
        OpenSettings();
        // With no periods there is no forecast, so switching on sets no alarm and leaves the date
        // at NullDate.
        Assert.Contains("no alarms", Run("notifications on", "check isshow_menstruation_plan_alarm on", "alarms"));
        Assert.Equal(DateUtils.NullDate, SharedPreferencesManager.GetMenstruationNotificationDate(Host.Application));

        // As after a sync that brought periods.
        SavePeriods(-48, -20);
        // Called directly, as the app would call it after a sync, it now finds the two starts and
        // sets the D(8) alarm.
        CustomAlarmManager.ScheduleForecastNotificationIfNeeded(Host.Application);
        Assert.Contains("alarm 1 " + Day(D(8).AddHours(9)), Run("alarms"));

        Run("notifications off");
        // With system notifications off, the same call leaves no alarm, so the one set earlier is
        // gone.
        CustomAlarmManager.ScheduleForecastNotificationIfNeeded(Host.Application);
        Assert.Contains("no alarms", Run("alarms"));
    }

    [Fact]
    public void APeriodChangedInTheListMovesTheForecastAlarm()
    {
        SavePeriods(-48, -20);
        OpenSettings();
        Assert.Contains("alarm 1 " + Day(D(8).AddHours(9)), Run("notifications on", "check isshow_menstruation_plan_alarm on", "alarms"));

        // Item 0 is the latest start, moved from day -20 to -22: the gap becomes 26 days (-48 to
        // -22), so the forecast falls at -22 + 26 = day 4.
        Run("tap menu_actionbar_menu", "tap menu_menstruation_list", "item menstruation_list 0", "tap custom_dialog_positive",
            "type custom_date_picker_picker " + D(-22).ToString("yyyy-MM-dd"), "tap custom_date_picker_positive");
        Assert.Contains("alarm 1 " + Day(D(4).AddHours(9)), Run("alarms"));
        // Deleting that start leaves one period, and the test expects no alarm from a single
        // start.
        Run("item menstruation_list 0", "tap custom_dialog_negative");
        Assert.Contains("no alarms", Run("alarms"));
    }

    [Fact]
    public void PasscodeSetTwiceThenReturningAsksForItAndOnlyTheRightOneGoesOn()
    {
        OpenSettings();
        Run("tap setting_passcode", "check SwitchUsePasscode on");
        // The code is typed twice, the second time as confirmation, and only then stored.
        Run("type passcode_input_edit 1234", "tap passcode_input_ok", "type passcode_input_edit 1234", "tap passcode_input_ok");
        Assert.True(PasscodeManager.IsCorrectPasscode(Host.Application, "1234"));

        // Mailing the passcode leaves the app; coming back asks for it.
        Assert.Contains("outside android.intent.action.SENDTO mailto: android.intent.extra.TEXT=1234", Run("tap custom_dialog_positive"));
        // Returning from outside the app opens the lock screen with passcode_unlock=true.
        Assert.Contains("activity PasscodeInputActivity passcode_unlock=true", Run("back"));
        // A wrong code shows the error, and back does not leave the lock screen.
        Assert.Contains("パスコードが違います", Run("type passcode_input_edit 9999", "tap passcode_input_ok", "back", "screen"));
        Assert.IsType<PasscodeInputActivity>(Host.TopActivity);

        Run("type passcode_input_edit 1234", "tap passcode_input_ok");
        Assert.IsType<PasscodeSettingActivity>(Host.TopActivity);
        // Switching off needs the dialog's confirmation; afterwards the alarm settings open
        // without any lock screen in between.
        Run("check SwitchUsePasscode off", "tap custom_dialog_positive", "back", "tap setting_alarm_clock");
        Assert.Null(SharedPreferencesManager.GetEncryptedPasscode(Host.Application));
        Assert.IsType<SettingAlarmActivity>(Host.TopActivity);
    }

    [Fact]
    public void PasscodeEnteredDifferentlyOrCancelledIsNotSet()
    {
        OpenSettings();
        Run("tap setting_passcode", "check SwitchUsePasscode on");

        // The second entry differs from the first, so the confirmation fails and asks again.
        var screen = Run("type passcode_input_edit 1234", "tap passcode_input_ok", "type passcode_input_edit 4321", "tap passcode_input_ok", "screen");
        Assert.Contains("passcode_input_message \"パスコードが一致しません。もう一度入力してください\"", screen);
        // Leaving the entry leaves the switch off and stores nothing.
        Assert.Contains("SwitchUsePasscode \"パスコードを使用する\" off", Run("back", "screen"));
        Assert.Null(SharedPreferencesManager.GetEncryptedPasscode(Host.Application));
    }

    [Fact]
    public void ColdStartWithAPasscodeHoldsTheStartUpChecksUntilTheRightCode()
    {
        using var server = ServerWithAnAnnouncement();
        // The passcode is stored already encrypted, as the app itself would keep it.
        StartAtHome(context => SharedPreferencesManager.SaveEncryptedPasscode(context, PasscodeManager.GetNewEncryptPasscode(context, "1234")));
        WaitFor("activity PasscodeInputActivity passcode_unlock=true");
        // For 1.5 s behind the lock, the start-up chain must not open the announcement.
        Assert.DoesNotContain("InfomationAcivity", Run("wait 1500"));

        Run("type passcode_input_edit 1234", "tap passcode_input_ok");
        // The right code lets the held chain go on to the announcement from the server.
        WaitFor("activity InfomationAcivity");
        Assert.Contains("custom_dialog_title \"Title 1\"", Run("screen"));
    }

    [Fact]
    public void ColdStartFromTheGraphLinkAsksThePasscodeOnceOnTheGraph()
    {
        using var server = ServerWithAnAnnouncement();
        StartAtHome(context =>
        {
            SharedPreferencesManager.SaveEncryptedPasscode(context, PasscodeManager.GetNewEncryptPasscode(context, "1234"));
            // A client token makes this a signed-in start, as the graph link needs.
            SharedPreferencesManager.SaveClientToken(context, "user-" + Guid.NewGuid().ToString("N"));
        }, "jp.co.lorriria.bbt.luna://bbtgraph");
        WaitFor("activity PasscodeInputActivity passcode_unlock=true");

        Run("type passcode_input_edit 1234", "tap passcode_input_ok");
        // Once the code is entered on the graph, the chain must not ask again before the
        // announcement.
        Assert.DoesNotContain("PasscodeInputActivity", WaitFor("activity InfomationAcivity"));
        // The back stack ends up as home, graph, then announcement.
        Assert.Equal(new[] { typeof(HomeActivity), typeof(GraphActivity), typeof(InfomationAcivity) }, Host.Activities.Select(a => a.GetType()));
    }

    [Fact]
    public void ColdStartWithAPasscodeAndTheStagePromptDueAsksTheCodeOnce()
    {
        using var server = ServerWithAnAnnouncement();
        StartAtHome(context =>
        {
            // Setting the shown flag back to false makes the stage prompt due on this start.
            SharedPreferencesManager.SaveIsStageSettingDialogBeShown(context, false);
            SharedPreferencesManager.SaveEncryptedPasscode(context, PasscodeManager.GetNewEncryptPasscode(context, "1234"));
        });
        WaitFor("activity PasscodeInputActivity passcode_unlock=true");

        Run("type passcode_input_edit 1234", "tap passcode_input_ok");
        Assert.DoesNotContain("PasscodeInputActivity", WaitFor("activity InfomationAcivity"));
        // The stage prompt sits between home and the announcement, and the code is asked for once
        // only.
        Assert.Equal(new[] { typeof(HomeActivity), typeof(HopeStageSelectActivity), typeof(InfomationAcivity) }, Host.Activities.Select(a => a.GetType()));
    }

    [Fact]
    public void TemperatureAlarmRingsOnItsScreenUntilLeft()
    {
        OpenSettings();
        Run("tap setting_alarm_clock", "check isalarms_state_detect on", "time 07:30", "dialog positive");
        // The next 07:30: today's if it is still ahead, else tomorrow's; at 08:00, for instance,
        // it is tomorrow 07:30.
        var at = DateTime.Today.AddHours(7.5);
        at = at <= DateTime.Now ? at.AddDays(1) : at;
        Assert.Contains("alarm 3 " + Day(at) + " activity NotifyAlarmActivity", Run("alarms"));

        // Choosing item 1 plays a preview of its sound, and confirming stops it.
        var preview = Run("tap alarm_sound", "dialog item 1", "dialog positive");
        // Line endings may carry a \r; removing it lets the two-line expectation match.
        Assert.Contains("sound play content://media/internal/audio/media/2\nsound stop", preview.Replace("\r", ""));

        // Firing alarm 3 opens its screen, which plays the chosen sound looping and shows 07:30.
        var ringing = Run("fire 3", "screen");
        Assert.Contains("sound play content://media/internal/audio/media/2 looping", ringing);
        Assert.Contains("notify_alarm_time \"07:30\"", ringing);
        Assert.True(CustomMediaPlayer.GetInstance().IsPlaying());
        // Fired here ahead of its time, the alarm is set again for the next coming 07:30.
        Assert.Contains("alarm 3 " + Day(at) + " activity NotifyAlarmActivity", Run("alarms"));

        // Leaving the alarm screen stops the sound.
        Assert.Contains("sound stop", Run("back"));
        Assert.False(CustomMediaPlayer.GetInstance().IsPlaying());
    }

    [Fact]
    public void AlarmSwitchStaysOffWhenNoTimeIsChosen()
    {
        OpenSettings();
        // Leaving without choosing a time turns the switch back off.
        Run("tap setting_alarm_clock", "check isalarms_state_detect on", "back");
        Assert.Contains("preference isalarms_state_detect \"目覚ましアラーム\" off", Run("screen"));
        // The summary stays unset, and no alarm is scheduled.
        Assert.Contains("preference setting_alarm_clock \"目覚まし\" \"未設定\"", Run("back", "screen"));
        Assert.Contains("no alarms", Run("alarms"));
    }

    [Fact]
    public void HopeStageChosenInTheSettingsIsSaved()
    {
        OpenSettings();
        // The birth-control layout maps to HopeTypeCode.BirthControl and to the general-stage
        // summary.
        Run("tap ステージ設定", "tap birth_control_layout", "tap ok");

        Assert.Equal(ProfileDto.HopeTypeCode.BirthControl, SharedPreferencesManager.GetHopeType(Host.Application));
        Assert.Contains("preference ステージ設定 \"ステージ設定\" \"一般ステージ\"", Run("screen"));
    }

    // The next start's sync writes the ID service's profile over the phone's.
    [Fact]
    public void HopeStageChosenInTheSettingsWhileLoggedInStaysAfterTheNextSync()
    {
        using var server = new StandInServer().Start().UseInThisProcess();
        var token = "user-" + Guid.NewGuid().ToString("N");
        StartAtHome(context =>
        {
            SharedPreferencesManager.SaveClientToken(context, token);
            // The Uid comes from the server's user for this token, so the sync pulls that
            // account's profile.
            SharedPreferencesManager.SaveUid(context, server.IdService.User(token).Uid);
            SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(context, true);
        });
        Run("tap menu_actionbar_menu", "tap menu_setting", "tap ステージの設定", "tap birth_control_layout", "tap ok");
        // The restart waits for this text, so the choice has gone out before the next start's
        // sync.
        WaitFor("t-note_s=BirthControl");

        Restart();
        // Polls every 100 ms until the application marks the sync finished, and fails after 10 s.
        for (var until = DateTime.Now.AddSeconds(10); !((BbtApplication)Host.Application).FinishSyncValneVikFlg.IsSyncFinish; Thread.Sleep(100))
        {
            Assert.True(DateTime.Now < until, "no sync");
        }
        Assert.Equal(ProfileDto.HopeTypeCode.BirthControl, SharedPreferencesManager.GetHopeType(Host.Application));
    }

    [Fact]
    public void RequiredVersionUpBlocksTheAppAndItsButtonGoesToTheStore()
    {
        using var server = new StandInServer().Start().UseInThisProcess();
        // A required version above the app's own makes the start stop on the force-update screen.
        server.IdService.RequiredVersion = "99.0.0";
        StartAtHome();
        WaitFor("activity ForceVersionUpActivity");

        Assert.Contains("outside android.intent.action.VIEW market://details?id=jp.co.lorriria.bbt", Run("tap custom_dialog_positive"));
        // Two backs still leave that screen on top.
        Run("back", "back");
        Assert.IsType<ForceVersionUpActivity>(Host.TopActivity);
    }

    // A signed-in user not yet linked is offered the link at the end of the chain that follows the check.
    [Theory]
    [InlineData("99.0.0")]
    [InlineData("1.0.0")]
    public void OptionalOrNoVersionUpLetsTheChainGoOn(string latest)
    {
        using var server = new StandInServer().Start().UseInThisProcess();
        // The required version is low enough, and the latest either asks for an optional update
        // (99.0.0) or none (1.0.0).
        server.IdService.RequiredVersion = "1.0.0";
        server.IdService.LatestVersion = latest;
        StartAtHome(context =>
        {
            SharedPreferencesManager.SaveClientToken(context, "user-" + Guid.NewGuid().ToString("N"));
            // The induce flag is set, so the chain's end offers the link page instead of the
            // induce step.
            SharedPreferencesManager.SaveInduceValneVikCompleteFlag(context, true);
        });

        Assert.DoesNotContain("ForceVersionUpActivity", WaitFor("activity ValneVikAboutUseActivity"));
    }

    [Fact]
    public void WhatsNewShowsOnceAfterTheVersionChanged()
    {
        using var server = new StandInServer().Start().UseInThisProcess();
        StartAtHome(context =>
        {
            server.Site.VersionUpDialogue = new VersionUpDialogueText
            {
                Title = "新しくなりました",
                Message = "新機能",
                DetailList = new List<VersionUpDialogueDetail>
                {
                    new VersionUpDialogueDetail { Detail = "ログイン中の方へ", Version = Host.VersionName, Target = "Login", Stage = "All" },
                    new VersionUpDialogueDetail { Detail = "<b>グラフ</b>", Version = Host.VersionName, Target = "Local", Stage = "BirthControll" }
                }
            };
            // An older stored version name than Host.VersionName makes this start look like the
            // first after an update.
            SharedPreferencesManager.SaveVersionName(context, "4.10.0");
            // Nothing in the app records the hospital question it asks for.
            SharedPreferencesManager.SaveIsFromHospitalQuestionCompleted(context);
            SharedPreferencesManager.SaveHopeType(context, ProfileDto.HopeTypeCode.BirthControl);
        });

        // Both details target this version; with no token and BirthControl as hope type, the graph
        // detail is checked, its <b> tags stripped in the shown text.
        var dialog = Screen("dialog VersionUpView");
        Assert.Contains("versionUpViewTitle \"新しくなりました\"", dialog);
        Assert.Contains("versionUpViewDetail \"グラフ\"", dialog);
        Run("tap okView", "tap menu_actionbar_menu", "tap menu_setting");
        WaitFor("activity SettingActivity");
        // After OK and a move to settings the dialog does not come back, and the current version
        // is stored.
        Assert.DoesNotContain("VersionUpView", Run("screen"));
        Assert.Equal(Host.VersionName, SharedPreferencesManager.GetVersionName(Host.Application));
    }

    // Polls the screen until it shows the text.
    string Screen(string text)
    {
        // After 10 s it returns the last screen even without the text, so the caller's assertion
        // fails with it.
        for (var until = DateTime.Now.AddSeconds(10); ; Thread.Sleep(100))
        {
            var screen = Run("screen");
            if (screen.Contains(text) || DateTime.Now > until)
            {
                return screen;
            }
        }
    }
}
