/*
 * Drives the Android app through the HostTest helpers (Start, Restart, Run, WaitFor) against a
 * StandInServer whose announcement list, notice list and IdService each test seeds before starting
 * the app. Each test gets its own server and clears stored announcements, and Dispose stops the
 * server. StartWith writes the preferences of a past first run and restarts the app. ScreenWhen
 * then polls the screen until worker threads have filled it in. Some tests call InformationFacade
 * and NoticeFacade directly rather than going through a screen.
 */
using System.Text.RegularExpressions;
using BBT.Droid;
using BBT.Server;
using BBTCore;

namespace BBT.Tests;

// Announcements, notices, columns and the inquiry form against the server stand-in.
public class WebTests : HostTest, IDisposable
{
    const string InformationUrl = "https://bbtapp.cyclenote.example/json/information.json";
    const string ColumnUrl = "https://columns.example/column/12";
    const string InquiryUrl = "https://auth.cyclenote.example/support/inquiry/input";

    /// <summary>
    /// xUnit builds a new class instance for every test, so each test has its own running server
    /// and seeded lists.
    /// </summary>
    readonly StandInServer server = new StandInServer().Start().UseInThisProcess();

    public WebTests()
    {
        // Empties what InformationDao has stored, so announcements seen in one test do not change
        // which announcement the next test gets.
        new InformationDao().Delete();
    }

    public void Dispose() => server.Dispose();

    /// <summary>
    /// The page URL follows the id: id 7 gives .../info/7.html, the page the first test expects the
    /// positive button to open.
    /// </summary>
    static InformationData Info(int id, DateTime start, DateTime end) => new InformationData
    {
        Id = id, StartDay = start, EndDay = end, Title = "Title " + id, Message = "Message " + id,
        PositiveButton = "Open", NegativeButton = "Close", Url = "https://bbtapp.cyclenote.example/info/" + id + ".html", AppWebViewFlag = true
    };

    static NoticeListItemJson Notice(int daysAgo) => new NoticeListItemJson { StartDate = Stamp(daysAgo) };

    /// <summary>
    /// A daysAgo of 1 gives yesterday's date at the current time of day, in the same text format
    /// the notice JSON carries.
    /// </summary>
    static string Stamp(int daysAgo) => DateTime.Now.AddDays(-daysAgo).ToString("yyyy/MM/dd HH:mm:ss");

    // A fresh start's preferences past the first run, set as the app stores them, then the app started again. The first
    // start opens a plain screen: the launcher's background checks would still be running with the preferences set here.
    void StartWith(string? clientToken, params string[] words)
    {
        Start("bbt.droid.NoticeForErrorActivity");
        SharedPreferencesManager.SaveInitialBoot(Host.Application, false);
        SharedPreferencesManager.SaveInitialStartOpenHome(Host.Application);
        SharedPreferencesManager.SaveIsStageSettingDialogBeShown(Host.Application);
        SharedPreferencesManager.SaveTemporaryUid(Host.Application, "temporary-1");
        // Without a client token only the temporary uid is stored, which is the guest case the
        // later tests check.
        if (clientToken != null)
        {
            SharedPreferencesManager.SaveClientToken(Host.Application, clientToken);
            SharedPreferencesManager.SaveUid(Host.Application, "uid-1");
        }
        Restart(words);
    }

    // The screen once it holds the pattern; worker threads load pages and badges.
    string ScreenWhen(string pattern)
    {
        // Reads the screen every 100 ms for up to 10 seconds.
        for (var until = DateTime.Now.AddSeconds(10); ; Thread.Sleep(100))
        {
            var screen = Run("screen");
            // The match is checked before the deadline, so a screen that matches on the last read
            // still passes. On timeout, Assert.Matches fails and reports the last screen it read.
            if (Regex.IsMatch(screen, pattern) || DateTime.Now > until)
            {
                Assert.Matches(pattern, screen);
                return screen;
            }
        }
    }

    [Fact]
    public void AnnouncementDueTodayPopsUpOnceAndItsButtonOpensItsPage()
    {
        server.Site.Information.Add(Info(7, DateTime.Today, DateTime.Today.AddDays(1)));
        StartWith(null);
        WaitFor("activity InfomationAcivity");
        Assert.Contains("custom_dialog_title \"Title 7\"", Run("screen"));
        Run("tap custom_dialog_positive");
        WaitFor("activity CommonWebViewActivity path=https://bbtapp.cyclenote.example/info/7.html information=true");

        // Announcement 7 has already been shown, so after the restart the dialog is expected to
        // carry announcement 8.
        server.Site.Information.Add(Info(8, DateTime.Today, DateTime.Today.AddDays(1)));
        Restart();
        WaitFor("activity InfomationAcivity");
        Assert.Contains("custom_dialog_title \"Title 8\"", Run("screen"));
    }

    [Fact]
    public void AnnouncementOutsideItsDaysOrUnreachableIsNotShown()
    {
        // One announcement starts tomorrow and the other ended yesterday, so neither covers today
        // and the result is null.
        server.Site.Information.Add(Info(1, DateTime.Today.AddDays(1), DateTime.Today.AddDays(2)));
        server.Site.Information.Add(Info(2, DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-1)));
        Assert.Null(new InformationFacade().GetInformationData(InformationUrl));
        // The server has no list at this URL, and that failure also yields null.
        Assert.Null(new InformationFacade().GetInformationData("https://bbtapp.cyclenote.example/json/none.json"));
    }

    [Fact]
    public void EarliestStartingAnnouncementComesFirst()
    {
        server.Site.Information.Add(Info(1, DateTime.Today, DateTime.Today.AddDays(1)));
        server.Site.Information.Add(Info(2, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1)));
        // Announcement 2 started a day earlier, so it comes first. The second call then returns
        // announcement 1, so the same announcement is not returned twice.
        Assert.Equal(2, new InformationFacade().GetInformationData(InformationUrl).Id);
        Assert.Equal(1, new InformationFacade().GetInformationData(InformationUrl).Id);
    }

    [Fact]
    public void NoticeBadgeAppearsForNewNoticeAndGoesWhenTheListIsRead()
    {
        var newest = Notice(1);
        server.Site.Notices.AddRange(new[] { Notice(3), newest });
        StartWith(null);
        WaitFor("activity HomeActivity");
        // A trailing newline with no "gone" after "N" means the badge is visible.
        ScreenWhen("menu_actionbar_nmark \"N\"\n");

        Run("tap menu_actionbar_menu", "tap menu_notice");
        Assert.Contains("menu_actionbar_nmark \"N\" gone", WaitFor("activity NoticeActivity") + Run("screen"));
        // Marking the list as read happens in the background, so this loop waits up to 10 s for
        // the read time to be stored.
        for (var until = DateTime.Now.AddSeconds(10); SharedPreferencesManager.GetNewNoticeUpdateTime(Host.Application) == null && DateTime.Now < until; Thread.Sleep(100))
        {
        }
        // The stored read time is the start date of the newest notice, not the older one.
        Assert.Equal(newest.StartDate, SharedPreferencesManager.GetNewNoticeUpdateTime(Host.Application));

        Run("back");
        ScreenWhen("menu_actionbar_nmark \"N\" gone");
    }

    [Theory]
    [InlineData(1, null, true)]
    [InlineData(1, 2, true)]
    [InlineData(2, 1, false)]
    [InlineData(8, 9, false)]
    [InlineData(null, null, false)]
    public void NewNoticeIsOneNewerThanTheReadOneWithinAWeek(int? serverDaysAgo, int? readDaysAgo, bool updated)
    {
        if (serverDaysAgo != null)
        {
            server.Site.Notices.Add(Notice(serverDaysAgo.Value));
        }
        string? read = readDaysAgo == null ? null : Stamp(readDaysAgo.Value);
        Assert.Equal(updated, new NoticeFacade().IsNoticePageHasUpdatedContent(read, Const.PlatformKind_Android));
    }

    [Fact]
    public void NoticeCheckFailingCountsAsNoUpdate()
    {
        server.Site.Notices.Add(Notice(1));
        // The server is stopped before the check, so the request fails.
        server.Dispose();
        Assert.False(new NoticeFacade().IsNoticePageHasUpdatedContent(null, Const.PlatformKind_Android));
    }

    [Fact]
    public void ColumnLoadsWithOneTimeTokenForLoggedInUserOnly()
    {
        // Registers token-1 as a logged-in user, so a one-time token can be issued for it.
        server.IdService.User("token-1");
        string[] column = { "bbt.droid.ColumnWebViewActivity", "path=" + ColumnUrl, "FromPage=DFP", "FromToken=column" };
        StartWith("token-1", column);
        // A one-time token is expected as 32 hex digits.
        ScreenWhen("url=" + Regex.Escape(ColumnUrl) + " X-PlatformKind=App_Android X-ServiceCode=App_bbt X-OnetimeToken=[0-9a-f]{32}\n");

        StartWith(null, column);
        ScreenWhen("url=" + Regex.Escape(ColumnUrl) + " X-PlatformKind=App_Android X-ServiceCode=App_bbt\n");
    }

    [Fact]
    public void ColumnForUnknownClientTokenLoadsWithoutOneTimeToken()
    {
        StartWith("token-unknown", "bbt.droid.ColumnWebViewActivity", "path=" + ColumnUrl, "FromPage=DFP", "FromToken=column");
        ScreenWhen("url=" + Regex.Escape(ColumnUrl) + " X-PlatformKind=App_Android X-ServiceCode=App_bbt\n");
    }

    [Fact]
    public void InquiryFormUrlGetsTheUserUidAndApp()
    {
        StartWith("token-1", "bbt.droid.InquiryFormWebViewActivity");
        // The form first opens on the inquiry URL without any query string.
        ScreenWhen("url=https://auth\\.cyclenote\\.example/support/inquiry\n");
        Run("url " + InquiryUrl + "?Category=2");
        var app = "&Service=LunaTaion&OsVersion=[^& ]+&AppVersion=" + Regex.Escape(Host.VersionName);
        // For a logged-in user, Uid and the app fields are added to the query, and the client
        // token is sent as a header.
        ScreenWhen("url=" + Regex.Escape(InquiryUrl) + "\\?Category=2&Uid=uid-1" + app + " X-PlatformKind=App_Android X-ClientToken=token-1 X-ServiceCode=App_bbt\n");
        // A URL on another host is loaded unchanged, with no added headers.
        Run("url https://other.example/support/inquiry/input");
        ScreenWhen("url=https://other\\.example/support/inquiry/input\n");

        StartWith(null, "bbt.droid.InquiryFormWebViewActivity");
        Run("url " + InquiryUrl);
        // A guest gets GuestUid taken from the temporary uid and no client-token header.
        ScreenWhen("url=" + Regex.Escape(InquiryUrl) + "\\?GuestUid=temporary-1" + app + " X-PlatformKind=App_Android X-ServiceCode=App_bbt\n");

        Run("url " + InquiryUrl + "?GuestUid=other");
        // A URL that already carries GuestUid is left as it is, with no headers added.
        ScreenWhen("url=" + Regex.Escape(InquiryUrl) + "\\?GuestUid=other\n");
    }
}
