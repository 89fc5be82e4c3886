/*
 * Shows the advice screen. OnCreate fills two text views from HTML string resources, opens the
 * inquiry form when the mail text is tapped, and opens a survey page in the shared web view screen
 * from a button. OnOptionsItemSelected closes the screen when the action bar home button is
 * pressed. All views are looked up right after SetContentView, so their ids must exist in that
 * layout.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
    [Activity(Name = "bbt.droid.AdviceActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation, Theme = "@style/CustomActivityTheme")]
    public class AdviceActivity : BaseActivity
    {

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set our view from the "AdviceActivity" layout resource
            SetContentView(Resource.Layout.activityAdvice);
            Title = GetString(Resource.String.btnHeadAdvice);
            // The up arrow is hidden, but the home button stays enabled and shows the app logo.
            // Tapping the logo therefore still reaches OnOptionsItemSelected as
            // Android.Resource.Id.Home.
            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Mipmap.ic_apptop);
            var adviceText = FindViewById<TextView>(Resource.Id.adviceText);
            // Below API level 24 the one-argument Html.FromHtml is used. From 24 on, the overload
            // with FromHtmlOptions.ModeLegacy is called, which keeps the same legacy parsing of
            // the markup.
            if ((int) Build.VERSION.SdkInt < 24)
            {
                adviceText.SetText(Html.FromHtml(GetString(Resource.String.error_massage)), Android.Widget.TextView.BufferType.Normal);
            }
            else
            {
                adviceText.SetText(Html.FromHtml(GetString(Resource.String.error_massage), FromHtmlOptions.ModeLegacy), Android.Widget.TextView.BufferType.Normal);
            }
            var adviceMailText = FindViewById<TextView>(Resource.Id.adviceMailText);
            if((int) Build.VERSION.SdkInt < 24)
            {
                adviceMailText.SetText(Html.FromHtml(GetString(Resource.String.advice_mail)), TextView.BufferType.Normal);
            }
            else
            {
                adviceMailText.SetText(Html.FromHtml(GetString(Resource.String.advice_mail), FromHtmlOptions.ModeLegacy), TextView.BufferType.Normal);
            }

            //問い合わせフォームへ遷移
            adviceMailText.Click += delegate
            {
                var InquireFormIntent = new Intent (this, typeof (InquiryFormWebViewActivity));
                StartActivity (InquireFormIntent);
            };

            var surveyMonkeyButton = FindViewById<Button>(Resource.Id.enqueteOstruasButton);
            surveyMonkeyButton.Click += delegate
            {
                // The survey address goes in the "domain" extra and the boolean "Enquete" extra is
                // set to true. Both keys must match what CommonWebViewActivity reads.
                var intent = new Intent(this, typeof(CommonWebViewActivity));
                intent.PutExtra("domain", "https://jp.surveymonkey.com/r/taion026");
                intent.PutExtra("Enquete", true);
                StartActivity(intent);
            };
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Finish closes this screen instead of starting a new one. Returning true marks
                // the menu event as handled.
                Finish();
                return true;
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }
        }
    }
}
