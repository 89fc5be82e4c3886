using BBT.Droid;
using BBT.Server;
using BBTCore;

namespace BBT.Tests;

public class IdAccountTests : HostTest, IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets a fresh server that this
    /// process uses, and Dispose stops it.
    /// </summary>
    readonly StandInServer server = new StandInServer().Start().UseInThisProcess();
    /// <summary>
    /// The "N" format gives 32 hex digits with no dashes. The theories add "invalid-" or "revoked-"
    /// in front of it to form tokens that the test expects the server to refuse.
    /// </summary>
    readonly string token = "user-" + Guid.NewGuid().ToString("N");

    public void Dispose() => server.Dispose();

    /// <summary>
    /// Looked up on every access. Tests read the account's Uid and Profile through it and seed its
    /// Menstruations.
    /// </summary>
    StandInUser User => server.IdService.User(token);

    // What the sign-in page redirects to: LoginWebViewClient hands it to ValneVikAboutUseActivity.
    static string Callback(string clientToken) => "obterix://authcallback?client_token=" + clientToken;

    // A phone past its first run, signed in with the token when asked, opened at the activity.
    void Open(string activity, bool signedIn = true, bool online = true)
    {
        // The same opening as a first start: accept the dialog on PermissionActivity. Storing
        // initial boot as false afterwards is what puts the phone past its first run.
        Start();
        WaitFor("activity PermissionActivity");
        Run("dialog positive");
        SharedPreferencesManager.SaveInitialBoot(Host.Application, false);
        if (signedIn)
        {
            SharedPreferencesManager.SaveClientToken(Host.Application, token);
            SharedPreferencesManager.SaveUid(Host.Application, User.Uid);
            // With the token and uid, the merge-complete flag is stored too, so a signed-in phone
            // also counts as already linked.
            SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(Host.Application, true);
        }
        // The network state is set in the same Run as the start, before the activity opens, so its
        // first request already sees it. OfflineScreensShowErrorCode101 depends on this.
        Run(online ? "network on" : "network off", "start " + activity);
        WaitFor("activity " + activity);
    }

    // The screen once it shows the text, waiting for the app's worker threads.
    void Shown(string text)
    {
        // Checks the screen at once, then every 100 ms for up to 10 s. Because Assert.Contains
        // runs on the last screen once the deadline passes, a timeout fails with what was shown
        // instead of returning quietly.
        for (var until = DateTime.Now.AddSeconds(10); ; Thread.Sleep(100))
        {
            var screen = Run("screen");
            if (screen.Contains(text) || DateTime.Now > until)
            {
                Assert.Contains(text, screen);
                return;
            }
        }
    }

    #region sign-in

    [Fact]
    public void SignInCallbackStoresTheTokenAndUidAndStartsTheLink()
    {
        Start();
        WaitFor("activity PermissionActivity");
        Run("dialog positive", "tap permissiondecideBtn");
        WaitFor("activity StartSettingActivity");
        Run("tap loginMensButton");
        WaitFor("activity LoginWebViewActivity");

        Run("url " + Callback(token));
        WaitFor("activity ValneVikAboutUseActivity");
        Assert.Equal(token, SharedPreferencesManager.GetClientToken(Host.Application));
        Assert.Equal(User.Uid, SharedPreferencesManager.GetUid(Host.Application));

        Run("tap start_Link_button");
        WaitFor("activity ValneVikCheckDataActivity");
    }

    [Fact]
    public void CallbackToAnotherHostStoresNothing()
    {
        Open("StartSettingActivity", false);
        // The host is "other" instead of "authcallback". The app still reaches the link page, but
        // no token may be stored.
        Run("intent obterix://other?client_token=" + token);
        WaitFor("activity ValneVikAboutUseActivity");
        Assert.Null(SharedPreferencesManager.GetClientToken(Host.Application));
    }

    /// <summary>
    /// Each settings row and its button must open the sign-in web view on an auth host with the
    /// given page and FromWhere code. It must also mark the flow as started from Setting and leave
    /// the merge flag false.
    /// </summary>
    [Theory]
    [InlineData("ログイン", "login_with_luna_login", "/web/authenticate?", 2)]
    [InlineData("ルナルナIDを作成", "login_lunaid_button", "/web/authenticate/lnln?", 1)]
    public void SettingsRowsOpenTheIdPage(string row, string button, string page, int fromWhere)
    {
        Open("SettingActivity", false);
        Run("tap " + row, "tap " + button);
        var opened = WaitFor("activity LoginWebViewActivity");
        Assert.Matches("path=https://auth\\.[^ ]*" + System.Text.RegularExpressions.Regex.Escape(page) + "[^ ]* FromWhere=" + fromWhere, opened);
        Assert.Equal(ValneVikInitFlowType.Setting, SharedPreferencesManager.GetValneVikInitFlowType(Host.Application));
        Assert.False(SharedPreferencesManager.GetMergeValneVikDataCompleteFlag(Host.Application));
    }

    [Fact]
    public void ManagePageHandsTheAppCallbackToTheLink()
    {
        Open("SettingActivity");
        Run("tap ルナルナID管理");
        WaitFor("activity LunaIdManagerActivity path=https://auth.cyclenote.example/mypage");
        Run("url " + Callback(token));
        WaitFor("activity ValneVikAboutUseActivity");
    }

    /// <summary>
    /// An "invalid-" token ends on the login-for-logged-out screen with the logout flag set. A
    /// "revoked-" token ends on the invalid-token screen with that flag set. Both clear the token,
    /// and each screen's button reopens sign-in with its own FromWhere code.
    /// </summary>
    [Theory]
    [InlineData("invalid-", "LunaIdLoginForLogoutUserActivity", "force_login_with_luna_login", 3)]
    [InlineData("revoked-", "InvalidClientTokenActivity", "loginButton", 2)]
    public void RefusedTokenGetsTheUnauthorizedDialogAndTheLoginAgainScreen(string prefix, string screen, string button, int fromWhere)
    {
        Open("StartSettingActivity", false);
        Run("intent " + Callback(prefix + token));
        WaitFor("activity ValneVikAboutUseActivity");
        Run("tap start_Link_button");
        // Polled with Shown, because this dialog is raised from a worker thread and prints no line
        // that WaitFor could catch.
        Shown("dialog AlertDialog \"認証エラー\"");

        Run("dialog positive");
        WaitFor("activity " + screen);
        Assert.Null(SharedPreferencesManager.GetClientToken(Host.Application));
        // Exactly one of the two flags is true in each case, chosen by the prefix.
        Assert.Equal(prefix == "revoked-", SharedPreferencesManager.GetInvalidClientTokenFlag(Host.Application));
        Assert.Equal(prefix == "invalid-", SharedPreferencesManager.GetUserAuthErrorLogoutFlag(Host.Application));

        Run("tap " + button);
        Assert.Contains("FromWhere=" + fromWhere, WaitFor("activity LoginWebViewActivity"));
    }

    #endregion

    #region logout and deletion

    [Fact]
    public void LogoutSyncsLastThenLogsInAgainTakingTheServiceData()
    {
        // The account is seeded with one period from ten days back and a fresh Menstruation
        // timestamp. Finding that start on the phone after logout shows that the last sync ran
        // before the token and uid were cleared.
        var start = DateTime.Today.AddDays(-10);
        User.Menstruations[start] = new ValneVikMenstruation { Start = start, End = start.AddDays(5) };
        User.LastModified["Menstruation"] = DateTime.UtcNow;
        Open("LunaIDLogoutActivity");

        Run("tap lunaid_logout_button");
        WaitFor("activity LunaIdLoginForLogoutUserActivity");
        Assert.Contains(start, Starts());
        Assert.Null(SharedPreferencesManager.GetClientToken(Host.Application));
        Assert.Null(SharedPreferencesManager.GetUid(Host.Application));
        Assert.True(SharedPreferencesManager.GetUserLogoutFlag(Host.Application));

        Run("tap force_login_with_luna_login");
        WaitFor("activity LoginWebViewActivity");
        Run("url " + Callback(token));
        WaitFor("activity ValneVikAboutUseActivity");
        Run("tap start_Link_button");
        // Signing in again with the same token has to start the sync loading screen in the
        // GetFromValneVik mode.
        WaitFor("activity ValneVikSyncLoadingActivity loadingType=" + (int)ValneVikSyncLoadingActivity.LoadingType.GetFromValneVik);
        Shown("データの同期が完了しました。");
    }

    [Fact]
    public void FailedLastSyncKeepsTheLoginUntilRetryLogsOutWithoutIt()
    {
        Open("LunaIDLogoutActivity");
        // Revoking before the tap makes the last sync fail. The test then expects a dialog with a
        // negative button, and the token stays until the positive button logs out anyway.
        server.IdService.Revoke(token);

        Run("tap lunaid_logout_button");
        Shown("Button custom_dialog_negative");
        Assert.Equal(token, SharedPreferencesManager.GetClientToken(Host.Application));

        Run("tap custom_dialog_positive");
        WaitFor("activity LunaIdLoginForLogoutUserActivity");
        Assert.Null(SharedPreferencesManager.GetClientToken(Host.Application));
    }

    [Fact]
    public void MaintenanceAtTheLastSyncOnlyOffersARetryThatKeepsTheLogin()
    {
        Open("LunaIDLogoutActivity");
        server.IdService.Failure = "1";

        Run("tap lunaid_logout_button");
        Shown("（エラーコード：1）");
        // No negative button here. Tapping positive and waiting 500 ms must not reach the
        // logged-out screen, and the token stays.
        Assert.Contains("Button custom_dialog_negative \"\" gone", Run("screen"));
        Assert.DoesNotContain("LunaIdLoginForLogoutUserActivity", Run("tap custom_dialog_positive", "wait 500"));
        Assert.Equal(token, SharedPreferencesManager.GetClientToken(Host.Application));
    }

    [Fact]
    public void DeletionBackPageClearsTheAppDataAndRestartsAtSplash()
    {
        Open("IDDeletionWebViewActivity");
        // The confirm page alone keeps everything. Only the back page clears the app.
        Run("url https://auth.cyclenote.example/userdeletion/confirm");
        Assert.Equal(token, SharedPreferencesManager.GetClientToken(Host.Application));

        Run("url https://auth.cyclenote.example/userdeletion/back");
        // The text WaitFor returns must include SplashActivity, so the app restarted through
        // splash before reaching PermissionActivity again.
        Assert.Contains("activity SplashActivity", WaitFor("activity PermissionActivity"));
        Assert.Null(SharedPreferencesManager.GetClientToken(Host.Application));
        Assert.True(SharedPreferencesManager.GetInitialBoot(Host.Application));
        Assert.False(File.Exists(BbtMasterDatabase.DatabaseFilePath));
    }

    #endregion

    #region profile and coupons

    [Fact]
    public void NicknameIsSavedToTheIdService()
    {
        Open("ProfileActivity");
        Shown("profileValueEdit");
        Run("type profileValueEdit さくら", "tap profile_save");
        Shown("activity PermissionActivity");
        Assert.Equal("さくら", (string?)User.Profile["NickName"]);
        Assert.Equal("さくら", SharedPreferencesManager.GetProfileData(Host.Application).NickName);
    }

    [Fact]
    public void OverlongNicknameIsRefused()
    {
        Open("ProfileActivity");
        Shown("profileValueEdit");
        // One character over Const.ValneVikNickNameCount. The expected message comes from the
        // app's own result handler, with line breaks written as the two characters the screen dump
        // prints.
        Run("type profileValueEdit " + new string('あ', Const.ValneVikNickNameCount + 1), "tap profile_save");
        Shown(ValneVikResultHandler.GetDialogMessageForEditProfile(ValneVikExecuteResult.BannedNickname).Replace("\n", "\\n"));
        // The account's nickname must remain the one it had before the save.
        Assert.Equal("ゲスト", (string?)User.Profile["NickName"]);
    }

    [Fact]
    public void CouponRowKeepsTheChargeStatus()
    {
        Open("SettingActivity");
        Run("tap クーポン確認");
        WaitFor("activity ChargeStatusWebViewActivity");
        // Waits up to 10 s for a last-checked date to be stored, polling every 100 ms. The loop
        // never asserts, so a timeout shows up as the status check below failing.
        for (var until = DateTime.Now.AddSeconds(10); SharedPreferencesManager.GetLunaChargeStatusLastCheckedDate(Host.Application) == "" && DateTime.Now < until; Thread.Sleep(100))
        {
        }
        Assert.Equal("NotInCharge", SharedPreferencesManager.GetLunaChargeStatus(Host.Application));
    }

    #endregion

    /// <summary>
    /// For each screen, the command is the one that would go to the network; ProfileActivity makes
    /// its request as it opens, so "wait 0" is enough. The screen is read once, without polling,
    /// and must show code 101 and no sign-in web view.
    /// </summary>
    [Theory]
    [InlineData("LunaIDLoginActivity", "tap login_with_luna_login")]
    [InlineData("LunaIDRegisterActivity", "tap login_lunaid_button")]
    [InlineData("LunaIdLoginForLogoutUserActivity", "tap force_login_with_luna_login")]
    [InlineData("LunaIDLogoutActivity", "tap lunaid_logout_button")]
    [InlineData("ProfileActivity", "wait 0")]
    public void OfflineScreensShowErrorCode101(string activity, string command)
    {
        Open(activity, online: false);
        Run(command);
        var shown = Run("screen");
        Assert.Contains("（エラーコード：101）", shown);
        Assert.DoesNotContain("LoginWebViewActivity", shown);
    }
}
