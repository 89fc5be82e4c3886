/*
 * Walks a new install from the permission screen through consent to the sign-in WebView, and shows
 * that once the first-run flag is cleared a restart lands on HomeActivity.
 */
namespace BBT.Tests;

public class StartTests : HostTest
{
    [Fact]
    public void FreshStartLeadsThroughConsentToTheSignInPage()
    {
        Start();
        WaitFor("activity PermissionActivity");
        Run("dialog positive");
        Assert.Contains("Button permissiondecideBtn", Run("screen"));

        Run("tap permissiondecideBtn");
        Assert.Contains("Button loginMensButton", WaitFor("activity StartSettingActivity") + Run("screen"));

        Run("tap loginMensButton");
        var screen = WaitFor("activity LoginWebViewActivity") + Run("screen");
        // The WebView's address must match the authenticate path, whatever host follows the auth
        // prefix.
        Assert.Matches("WebView login_web url=https://auth\\.[^ ]*/web/authenticate\\?", screen);
    }

    [Fact]
    public void StartAfterFirstRunGoesHome()
    {
        Start();
        WaitFor("activity PermissionActivity");
        Run("dialog positive", "tap permissiondecideBtn");
        WaitFor("activity StartSettingActivity");
        // What the end of the first-run link flow stores (ValneVikSyncLoadingActivity).
        BBT.Droid.SharedPreferencesManager.SaveInitialBoot(Host.Application, false);

        // With InitialBoot false, the restart skips first-run screens.
        Restart();
        WaitFor("activity HomeActivity");
    }
}
