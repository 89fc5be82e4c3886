/*
 * Shows the usage-guide menu and opens each of its three buttons in UtilizationWebViewActivity.
 * The help page and the data-sharing services list go through OpenPage, which passes a URL read
 * from the app configuration as ExtraDomain. The sync guide instead passes a page type as
 * ExtraType, so the web view screen chooses that page itself.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace BBT.Droid
{
    /// <summary>
    /// ご利用ガイド。ヘルプページ、体温計データ転送の方法、データ共有できるサービス一覧を UtilizationWebViewActivity で開く。
    /// </summary>
    [Activity(Name = "bbt.droid.UtilizationActivity", Label = "@string/utilization_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class UtilizationActivity : BaseMenuActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.utilization);

            PrepareMenuScreen();

            FindViewById<Button>(Resource.Id.utilization_guide).Click += delegate
            {
                OpenPage(Settings.GetStringConfiguration(this, "domain_tnote_help"));
            };
            FindViewById<Button>(Resource.Id.utilization_how_to_sync).Click += delegate
            {
                var intent = new Intent(this, typeof(UtilizationWebViewActivity));
                // The extra holds the enum member's name as a string, here "HowToSync", not a URL.
                intent.PutExtra(UtilizationWebViewActivity.ExtraType, ThermoHelpWebViewActivity.PageType.HowToSync.ToString());
                StartActivity(intent);
            };
            FindViewById<Button>(Resource.Id.utilization_link_list).Click += delegate
            {
                OpenPage(Settings.GetStringConfiguration(this, "valneVik_link_list"));
            };
        }

        /// <summary>
        /// Each tap starts a new web view screen, and the configured value goes into the domain
        /// extra as it is.
        /// </summary>
        void OpenPage(string domain)
        {
            var intent = new Intent(this, typeof(UtilizationWebViewActivity));
            intent.PutExtra(UtilizationWebViewActivity.ExtraDomain, domain);
            StartActivity(intent);
        }
    }
}
