/*
 * Feeds thermometer readings to the app through HostTest's "thermometer" and "omron" command words
 * and checks what is stored. The "thermometer" word sends a pairing id and readings that the app
 * hears after the microphone permission, while the "omron" word loads readings that the app
 * receives when a callback intent arrives. Temperatures reads the stored results back, sorted by
 * day; Transmit retries until the app listens, and Shows polls the screen, so tests wait on async
 * screens without fixed sleeps. Pairing, sync to the record screen, device mismatch, sign-in,
 * transfer and failure are covered.
 */
using System.Globalization;
using BBT.Droid;
using BBT.Server;
using BBTCore;

namespace BBT.Tests;

public class ThermometerTests : HostTest
{
    /// <summary>
    /// Return address for transfers started from the settings screen; the record screen uses its
    /// own.
    /// </summary>
    const string OmronCallback = "jp.co.lorriria.bbt.omron.setting://omroncallback?actionResults=";

    // A reading "yyyy-MM-ddTHH:mm=36.52" taken on day `day` at `hour`.
    static string Reading(int day, int hour, string temperature) =>
        D(day).AddHours(hour).ToString("yyyy-MM-ddTHH:mm", CultureInfo.InvariantCulture) + "=" + temperature;

    /// <summary>
    /// From NullDate to DateTime.MaxValue takes every stored temperature, ordered by day.
    /// </summary>
    static List<(DateTime, decimal)> Temperatures() => new TemperatureLogic().GetWithRange(DateUtils.NullDate, DateTime.MaxValue)
        .Select(t => (t.Day, t.BasalBodyTemperature)).OrderBy(t => t.Item1).ToList();

    // The thermometer sends until the library, started on its own queue, hears it.
    void Transmit(string words)
    {
        // Sends again every 100 ms while the reply says the library is not listening, and fails
        // after 10 s.
        for (var until = DateTime.Now.AddSeconds(10); Run("thermometer " + words).Contains("is not listening"); Thread.Sleep(100))
        {
            Assert.True(DateTime.Now < until, "the library never started");
        }
    }

    // Polls the screen until it shows the text.
    string Shows(string text)
    {
        for (var until = DateTime.Now.AddSeconds(10); ; Thread.Sleep(100))
        {
            var screen = Run("screen");
            if (screen.Contains(text))
            {
                return screen;
            }
            // Unlike SettingsTests.Screen, a timeout fails here with the whole screen in the
            // message.
            Assert.True(DateTime.Now < until, "no \"" + text + "\" in:\n" + screen);
        }
    }

    #region Toshiba

    [Fact]
    public void PairingStoresTheDeviceAndItsReadingsAreSavedFromTheList()
    {
        Start("SettingThermoActivity");
        // Item 0 of the list is the thermometer paired by sound.
        Run("tap setting_thermo_change", "item thermometer_select_listview 0", "tap next");
        WaitFor("permission android.permission.RECORD_AUDIO");
        Run("dialog positive");
        // The first transmission carries only the device id, which pairing stores.
        Transmit("12345");
        WaitFor("activity ThermometerInitialSuccessActivity");
        Assert.Equal(12345L, SharedPreferencesManager.GetTheromoeterDeviceId(Host.Application));

        Run("tap thermometer_initialsetting_success_activity_button");
        // Four readings: day -3 at 06:00, day -2 at 06:00 and 07:00, and day -1 at 06:00.
        Transmit("12345 " + Reading(-3, 6, "36.41") + " " + Reading(-2, 6, "36.70") + " " + Reading(-2, 7, "36.60") + " " + Reading(-1, 6, "36.52"));
        WaitFor("activity ThermoTemperatureListActivity");
        // Unticks the first row, day -3, before saving.
        Run("check thermo_temperature_check off", "tap thermo_temperature_list_save");
        Shows("activity HomeActivity \"");

        // The first reading unticked, the later one of day -2 kept.
        Assert.Equal(new[] { (D(-2), 36.60m), (D(-1), 36.52m) }, Temperatures());
        // Saving records today as the last sync.
        Assert.Equal(DateTime.Today, SharedPreferencesManager.GetLastThermoSyncDate(Host.Application));
    }

    [Fact]
    public void SyncOpensTheRecordOnOneNewReadingAndTheErrorPageForAnotherDevice()
    {
        Start("SettingThermoActivity");
        // Paired with device 12345 and last synced on day -1.
        SharedPreferencesManager.SaveThermometerDeviceId(Host.Application, 12345);
        SharedPreferencesManager.SaveLastThermoSyncDate(Host.Application, D(-1));

        Run("microphone on", "start ThermometerSyncActivity");
        Transmit("12345 " + Reading(-2, 6, "36.41") + " " + Reading(-1, 6, "36.52"));
        // Only the day -1 reading, the one from the last sync day on, counts as new, and a single
        // new reading opens RecordActivity with its date and temperature.
        Assert.Contains("activity RecordActivity date=" + D(-1).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + " temperature=36.52", WaitFor("activity RecordActivity"));

        Run("start ThermometerSyncActivity");
        Transmit("99999 " + Reading(-1, 6, "36.52"));
        // Another device id ends on the error page.
        WaitFor("activity ThermometerSyncErrorActivity errorType=4");
        Assert.Contains("thermometer_sync_error_title \"登録と異なる体温計です\"", Shows("thermometer_sync_error_title"));
        // The failed sync screen closes itself a moment after the error page opens.
        Run("wait 500", "tap thermometer_sync_error_retry");
        WaitFor("activity ThermometerSyncActivity");
        // Neither sync stored a temperature.
        Assert.Empty(Temperatures());
    }

    [Fact]
    public void HomeOffersTheTransferOfThePairedThermometer()
    {
        Start("HomeActivity");
        // Before pairing, the home transfer button is gone.
        Assert.Contains("thermo_sync \"体温計データ転送\" gone", Run("screen"));
        SharedPreferencesManager.SaveThermometerDeviceId(Host.Application, 12345);
        SharedPreferencesManager.SaveTemperatureInputType(Host.Application, TemperatureInputType.HT201);

        // The button is tapped after a visit to the settings screen and back, with the microphone
        // on.
        Run("tap custom_dialog_positive", "microphone on", "start SettingThermoActivity", "back", "tap thermo_sync");
        Transmit("12345 " + Reading(-1, 6, "36.52"));
        Assert.Contains("activity RecordActivity date=" + D(-1).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + " temperature=36.52", WaitFor("activity RecordActivity"));
    }

    #endregion

    #region Omron

    [Fact]
    public void OmronNeedsASignIn()
    {
        Start("SelectionThermometerActivity");
        // Item 1 of the list is the transfer through the other app.
        Run("omron " + Reading(-1, 6, "36.40"), "item thermometer_select_listview 1", "tap next");

        var screen = Shows("custom_dialog_text");
        Assert.Contains("ログインが必要です", screen);
        Assert.Contains("activity SelectionThermometerActivity \"", screen);
        // Without a token it asks for a sign-in and stays on the selection, not opening the help
        // screen.
        Assert.DoesNotContain("OmronThermometerSettingHelpActivity", screen);
    }

    [Fact]
    public void OmronTransferStoresTheLatestReadingOfEachDayOnPhoneAndServer()
    {
        using var server = new StandInServer().Start().UseInThisProcess();
        var token = "user-" + Guid.NewGuid().ToString("N");
        Start("SettingThermoActivity");
        SharedPreferencesManager.SaveClientToken(Host.Application, token);
        // A token marked valid makes this a signed-in user.
        SharedPreferencesManager.SaveInvalidClientTokenFlag(Host.Application, false);

        Run("omron " + Reading(-2, 6, "36.40") + " " + Reading(-1, 6, "36.55") + " " + Reading(-1, 7, "36.58"));
        Run("tap setting_thermo_change", "item thermometer_select_listview 1", "tap next");
        // The tap leaves the app with a transfer request whose return address is the settings
        // callback.
        Assert.Contains("outside android.intent.action.VIEW omronconnect://transferAll?appName=体温ノート&returnUrl=jp.co.lorriria.bbt.omron.setting://omroncallback",
            Run("tap omron_setting_help_start"));

        // One entry fails and one succeeds; a single success lets the transfer go on.
        Run("intent " + OmronCallback + Uri.EscapeDataString("[{\"serialId\":\"A1\",\"result\":-401},{\"serialId\":\"A2\",\"result\":0}]"));
        // Three readings give two days; day -1 keeps its 07:00 value, 36.58, over the 06:00 one.
        Assert.Contains("OMRON connectから2件の体温を記録しました。", Shows("custom_dialog_text"));

        Assert.Equal(new[] { (D(-2), 36.40m), (D(-1), 36.58m) }, Temperatures());
        Assert.Equal(new[] { D(-2), D(-1) }, server.IdService.User(token).Bbt.Keys);
        // A transfer that succeeds also switches the input type.
        Assert.Equal(TemperatureInputType.OMRON, SharedPreferencesManager.GetTemperatureInputType(Host.Application));
        Run("tap custom_dialog_positive");
        Assert.Contains("setting_thermo_device \"オムロン\"", Shows("activity SettingThermoActivity \""));
    }

    [Fact]
    public void OmronTransferFromTheRecordScreenComesBackToARecordScreen()
    {
        Start("SettingThermoActivity");
        SharedPreferencesManager.SaveTemperatureInputType(Host.Application, TemperatureInputType.OMRON);
        // With the input type already set, the record screen's sync button starts the transfer.
        Run("omron " + Reading(-1, 6, "36.40"), "start RecordActivity");
        Assert.Contains("outside android.intent.action.VIEW omronconnect://transferAll?appName=体温ノート&returnUrl=jp.co.lorriria.bbt.omron.record://omroncallback",
            Run("tap thermo_sync"));

        Run("intent jp.co.lorriria.bbt.omron.record://omroncallback?actionResults=" + Uri.EscapeDataString("[{\"serialId\":\"A1\",\"result\":0}]"));
        Assert.Contains("OMRON connectから1件の体温を記録しました。", Shows("custom_dialog_text"));
        Assert.Equal(new[] { (D(-1), 36.40m) }, Temperatures());
        Run("tap custom_dialog_positive");
        // The positive button leaves a RecordActivity on top of the settings screen.
        Assert.Equal(new[] { typeof(SettingThermoActivity), typeof(RecordActivity) }, Host.Activities.Select(a => a.GetType()));
    }

    [Fact]
    public void OmronFailureShowsItsMessageAndStoresNothing()
    {
        Start("OmronThermometerSettingHelpActivity");
        Run("omron " + Reading(-1, 6, "36.40"));

        // Both entries fail.
        Run("intent " + OmronCallback + Uri.EscapeDataString("[{\"serialId\":\"A1\",\"result\":-401},{\"serialId\":\"A2\",\"result\":-402}]"));
        var screen = Shows("custom_dialog_text");

        Assert.Contains("custom_dialog_title \"データが取得できませんでした。\\n指定の機器がみつかりません。\"", screen);
        // The dialog includes the first entry's code.
        Assert.Contains("（-401）", screen);
        Assert.Empty(Temperatures());
        // A failure stores nothing and leaves the input type unchanged.
        Assert.NotEqual(TemperatureInputType.OMRON, SharedPreferencesManager.GetTemperatureInputType(Host.Application));
    }

    #endregion
}
