/*
 * Drives Home's side-menu screens through the host: the day record, the graph page's JavaScript
 * bridge, the period list and the body-stage screen. Open reaches Home past the first run and taps
 * one menu button. The checks read the screen dump, TextViews on the top activity, the bridge's
 * JSON answers and the stored data. The three messages are the app's texts for an out-of-range
 * temperature, a wrong device date and a taken date.
 */
using System.Text.RegularExpressions;
using Android.Widget;
using BBT.Droid;
using BBTCore;
using Newtonsoft.Json.Linq;

namespace BBT.Tests;

// A day's record, the graph, the period list and "your body now", reached from Home's side menu.
public class RecordTests : HostTest
{
    const string BbtError = "体温は32.00〜42.00の範囲で入力してください。";
    const string DateError = "端末の日付が正しくないため、登録・削除ができません。";
    const string TakenError = "入力された日付は既に登録済みです。";

    // Home after the first run (what the end of the first-run flow stores), then the side menu's button.
    void Open(string button)
    {
        // After consent, storing initial boot as false and restarting lands on Home. Any dialog
        // Home shows is dismissed, so the menu tap reaches the action bar.
        Start();
        WaitFor("activity PermissionActivity");
        SharedPreferencesManager.SaveInitialBoot(Host.Application, false);
        Restart();
        WaitFor("activity HomeActivity");
        if (Host.TopDialog != null)
        {
            Run("tap custom_dialog_positive");
        }
        Run("tap menu_actionbar_menu", "tap " + button);
    }

    static string Day(int days) => DateUtils.StringFromDate(D(days));

    static string Pick(int days) => "type custom_date_picker_picker " + D(days).ToString("yyyy-MM-dd");

    /// <summary>
    /// Reads a TextView of the top activity directly. It throws if there is no activity or no such
    /// view.
    /// </summary>
    string Text(int id) => Host.TopActivity!.FindViewById<TextView>(id)!.Text;

    // The period list's rows as "date (interval)", top first.
    string[] Rows() => Regex.Matches(Run("screen"), "mensutruationDate \"([^\"]*)\"\\s+TextView mensutruationPeriod \"([^\"]*)\"")
        .Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToArray();

    [Fact]
    public void ADayEnteredOnTheRecordScreenIsStoredAndShownAgain()
    {
        Open("menu_record");
        Run("type record_temperature 36.50", "check record_menstruation on", "tap record_comment");
        // The comment editor's remaining-character count must update as text is typed.
        Assert.Contains("remain_number \"残り194文字\"", Run("type comment_edit 朝少しだるい", "screen"));
        Run("tap ok_button", "tap record_save");

        var screen = Run("tap menu_actionbar_menu", "tap menu_record", "screen");
        Assert.Contains("EditText record_temperature \"36.50\"", screen);
        Assert.Contains("Switch record_menstruation \"生理開始日\" on", screen);
        Assert.Contains("TextView record_comment \"朝少しだるい\"", screen);
        // The menstruation switch turned on makes today a period start.
        Assert.Equal(new[] { D(0) }, Starts());
    }

    [Fact]
    public void ATemperatureOutOfRangeOrFormIsRefusedAndCanBeDiscarded()
    {
        Open("menu_record");
        foreach (var temperature in new[] { "3a.5", "45.00" })
        {
            // A value that is not a number and one above 42.00 both get the range message.
            Assert.Contains(BbtError, Run("type record_temperature " + temperature, "tap record_save", "screen"));
            Run("tap custom_dialog_positive");
        }

        // Going back with unsaved edits asks to discard them. Confirming returns to Home with
        // nothing saved for today.
        Assert.Contains("編集中の内容を破棄しますか？", Run("back", "screen"));
        Run("tap custom_dialog_positive");
        Assert.IsType<HomeActivity>(Host.TopActivity);
        Assert.Equal("", new RecordFacade().LoadDataWithDate(D(0)).Temperature);
    }

    [Fact]
    public void TheGraphBridgeAnswersWithTheStoredDaysAndDeletesOne()
    {
        var day = Record(-1, "36.5");
        day.Comment = "c";
        new RecordFacade().SaveData(day);
        new RecordFacade().SaveData(Record(-2, "36.7"));
        Open("menu_graph");

        // The page reads both answers as JSON, dates as days (year 1 for none) in any time zone.
        var chart = JObject.Parse(Run("js JSBridge getGraphData").Substring("js ".Length))["ChartData"]!;
        Assert.Equal(new[] { 36.7, 36.5 }, chart.Select(t => (double)t["BasalBodyTemperature"]!).OrderByDescending(t => t));
        Assert.Equal(D(-1), (DateTime)chart.Single(t => (double)t["BasalBodyTemperature"]! == 36.5)["Day"]!);
        // With no period stored, the recent start is DateTime.MinValue (year 1).
        Assert.Equal(DateTime.MinValue, (DateTime)JObject.Parse(Run("js JSBridge getPeriodData").Substring("js ".Length))["RecentMenstruationDate"]!);
        Assert.Contains("\"Comment\":\"c\"", Run("js JSBridge getStatusData " + Day(-1)));

        // Selecting D(-1) on the date bar and then deleting with confirmation clears only that
        // day; D(-2) keeps 36.70.
        Run("js JSBridge updateDateBarFromScroll " + Day(-1), "js JSBridge onClickDelete", "tap custom_dialog_positive");
        Assert.Contains("\"Temperature\":\"--.--\"", Run("js JSBridge getStatusData " + Day(-1)));
        Assert.DoesNotContain("36.5,", Run("js JSBridge getGraphData"));
        Assert.Equal("36.70", new RecordFacade().LoadDataWithDate(D(-2)).Temperature);
    }

    [Fact]
    public void TheGraphOpensTheScrolledDayWhoseFutureIsRefused()
    {
        Open("menu_graph");
        // After scrolling 400 days back, the date bar must still show today.
        Run("js JSBridge updateDateBarFromScroll " + Day(-400));
        Assert.Equal(DateUtils.StringFromDateJapanFormat(D(0)), Text(Resource.Id.graph_date));

        // A day in the future can be opened in the record screen, but saving it is refused with
        // the date message.
        Run("js JSBridge updateDateBarFromScroll " + Day(1), "js JSBridge onClickInsert");
        WaitFor("activity RecordActivity");
        Assert.Equal(DateUtils.StringFromDateJapanFormat(D(1)), Text(Resource.Id.record_date));
        Assert.Contains(DateError, Run("type record_temperature 36.50", "tap record_save", "screen"));
        Assert.Equal("", new RecordFacade().LoadDataWithDate(D(1)).Temperature);
    }

    [Fact]
    public void ThePeriodListAddsChangesAndDeletesStarts()
    {
        SavePeriods(-60, -30);
        Open("menu_menstruation_list");
        Assert.Equal(new[] { Day(-30) + " (30)", Day(-60) + " (-)" }, Rows());

        // Adding D(-2) gives it 28 days back to D(-30), and the average is (28 + 30) / 2 = 29.
        Run("tap menstruation_list_add", Pick(-2), "tap custom_date_picker_positive");
        Assert.Equal(new[] { Day(-2) + " (28)", Day(-30) + " (30)", Day(-60) + " (-)" }, Rows());
        Assert.Equal("平均周期：29日", Text(Resource.Id.menstruation_list_average));

        // Row 2 is D(-60): the positive button changes it, to D(-58). Row 0 is D(-2): the negative
        // button deletes it. The list ends as D(-30) with 28, then D(-58).
        Run("item menstruation_list 2", "tap custom_dialog_positive", Pick(-58), "tap custom_date_picker_positive");
        Run("item menstruation_list 0", "tap custom_dialog_negative");
        Assert.Equal(new[] { Day(-30) + " (28)", Day(-58) + " (-)" }, Rows());
        Assert.Equal(new[] { D(-58), D(-30) }, Starts());
    }

    [Fact]
    public void ThePeriodListRefusesATakenOrFutureDate()
    {
        SavePeriods(-60, -30);
        Open("menu_menstruation_list");

        Assert.Contains(TakenError, Run("tap menstruation_list_add", Pick(-30), "tap custom_date_picker_positive", "screen"));
        Run("tap custom_dialog_positive");
        // Changing row 1, D(-30), to its own date is also refused as taken.
        Assert.Contains(TakenError, Run("item menstruation_list 1", "tap custom_dialog_positive", Pick(-30), "tap custom_date_picker_positive", "screen"));
        Run("tap custom_dialog_positive");
        Assert.Contains(DateError, Run("tap menstruation_list_add", Pick(1), "tap custom_date_picker_positive", "screen"));
        Assert.Equal(new[] { D(-60), D(-30) }, Starts());
    }

    [Fact]
    public void TheBodyScreenShowsEachStagesRanges()
    {
        SavePeriods(-40, -12);
        Open("menu_body");

        // Builds a line in the form "MM/DD - MM/DD 頃 <level>", using the app's own date formatter.
        string Range(int from, int to, string possibility) => DateUtils.StringMMDDFromDate(D(from)) + " - " + DateUtils.StringMMDDFromDate(D(to)) + " 頃 " + possibility;
        var stages = new[] { "月経期", "卵胞期", "黄体期（前半）", "黄体期（後半）" };
        // Starts 28 days apart put today inside 卵胞期. The listed ranges run from D(-12) to D(15),
        // which is one 28-day cycle split into the four stages.
        Assert.Equal("卵胞期", Text(Resource.Id.body_current_stage));
        Assert.Equal(new[] { stages[0], Range(-12, -9, "低い"), Range(-8, -5, "中"), stages[1], Range(-4, 1, "高い"),
            stages[2], Range(2, 5, "高い"), Range(6, 9, "やや高い"), stages[3], Range(10, 15, "中") },
            Text(Resource.Id.body_text).Split('\n').Where(l => l.Contains(" 頃 ") || stages.Contains(l)));
    }

    [Fact]
    public void WithOnePeriodTheBodyScreenShowsNoStageOrRanges()
    {
        // With a single start there is no cycle. The stage field shows the unstable-cycle message,
        // and no range lines are listed.
        SavePeriods(-12);
        Open("menu_body");

        Assert.Equal("周期が不安定なため、ステージを表示できません。", Text(Resource.Id.body_current_stage));
        Assert.DoesNotContain(" 頃 ", Text(Resource.Id.body_text));
    }
}
