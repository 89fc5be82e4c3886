/*
 * Support menu screen: it loads its layout, sets up the shared menu and then wires five buttons,
 * each of which only starts one screen with a plain intent and no extras, so the target opens on
 * top of this activity and Back returns here.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace BBT.Droid
{
    /// <summary>
    /// お客様サポート。問い合わせフォーム、ご意見・ご要望、利用規約、プライバシーポリシー、ID削除を開く。
    /// </summary>
    [Activity(Name = "bbt.droid.HelpActivity", Label = "@string/help_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class HelpActivity : BaseMenuActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.help);

            // Runs after SetContentView, so the layout the base menu code works on is already
            // loaded.
            PrepareMenuScreen();

            // None of the handlers finish this activity; it stays in the back stack under every
            // screen it opens.
            FindViewById<Button>(Resource.Id.help_inquiry).Click += delegate
            {
                StartActivity(new Intent(this, typeof(InquiryFormWebViewActivity)));
            };
            FindViewById<Button>(Resource.Id.help_advice).Click += delegate
            {
                StartActivity(new Intent(this, typeof(AdviceActivity)));
            };
            FindViewById<Button>(Resource.Id.help_terms).Click += delegate
            {
                StartActivity(new Intent(this, typeof(Screens.TermsOfServiceActivity)));
            };
            FindViewById<Button>(Resource.Id.help_privacy_policy).Click += delegate
            {
                StartActivity(new Intent(this, typeof(Screens.PrivacyPolicyActivity)));
            };
            FindViewById<Button>(Resource.Id.help_id_deletion).Click += delegate
            {
                StartActivity(new Intent(this, typeof(IDDeletionWebViewActivity)));
            };
        }
    }
}
