/*
 * Full-screen page with a login button and an inline FAQ link, started through StartNew as the
 * only activity in a fresh task. Login opens LoginWebViewActivity with an authentication URL built
 * from the configured client id. The link opens InquiryFormWebViewActivity with the configured FAQ
 * URL and a fixed title.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
namespace BBT.Droid
{
    [Android.App.Activity(Label = "InvalidClientTokenActivity", LaunchMode = Android.Content.PM.LaunchMode.SingleTop, Theme = "@style/NoActionBarStyle", Name = "bbt.Droid.InvalidClientTokenActivity")]
    public class InvalidClientTokenActivity : BaseActivity
    {
        public static void StartNew(Context context) {
            var intent = new Intent(context, typeof(InvalidClientTokenActivity));
            // NewTask allows a non-activity context to start the screen, and ClearTask finishes
            // every activity already in the task, so back has no earlier screen to return to.
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            context.StartActivity(intent);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.invalid_clienttoken);

            var loginButton = FindViewById<Button>(Resource.Id.loginButton);
            loginButton.Click += (_, _) => LoginButtonClicked(loginButton, null);

            SetupFAQLink();
        }

        private void LoginButtonClicked(object sender, EventArgs args) {
            // "&provider_type=5" is appended to the URL returned by GetAuthenticateUrl. FromWhere
            // tells the login screen that this entry is a SettingLogin.
            var url = BBTCore.Const.GetAuthenticateUrl(
                Settings.GetStringConfiguration(this.ApplicationContext,
                    "AuthorizationProvider_ClientId"), true, false) + "&provider_type=5";

            var intent = new Intent(this, typeof(LoginWebViewActivity));
            intent.PutExtra("path", url);
            intent.PutExtra("FromWhere", (int)LoginWebViewActivity.FromWhereType.SettingLogin);

            StartActivity(intent);
        }

        private void SetupFAQLink(){
            var textview = FindViewById<TextView>(Resource.Id.lblInfo3);
            var targetText = GetString(Resource.String.invalid_clienttoken_info3_2);
            var baseText = GetString(Resource.String.invalid_clienttoken_info3);

            var ssb = new SpannableStringBuilder(baseText);

            ClickableSpan cspan = new MyClickableSpan(this);

            // Example: link text at offset 10 with length 4 gives a span from 10 to 14.
            // ExclusiveExclusive stops the styling from spreading to text inserted at either edge.
            int start_index = baseText.IndexOf(targetText);
            int end_index = start_index + targetText.Length;

            ssb.SetSpan (cspan, start_index, end_index, SpanTypes.ExclusiveExclusive);
            ssb.SetSpan(new UnderlineSpan(), start_index, end_index, SpanTypes.ExclusiveExclusive);
            var color = ApplicationContext.Resources.GetColor(Resource.Color.lunaid_link);
            ssb.SetSpan(new ForegroundColorSpan(color), start_index, end_index, SpanTypes.ExclusiveExclusive);

            textview.TextFormatted = ssb;
            // LinkMovementMethod makes the TextView route taps to the ClickableSpan's OnClick.
            textview.MovementMethod = LinkMovementMethod.Instance;
        }

        private class MyClickableSpan : ClickableSpan
        {
            Context context;
            public  Action<View> Click;

            public MyClickableSpan(Context context)
            {
                this.context = context;
            }

            public override void OnClick(View widget)
            {
                if (context == null)
                {
                    return;
                }

                var url = Settings.GetStringConfiguration(context, "valnevik_invalid_clienttoken_about_faq_url");

                // Uses the path and title keys that InquiryFormWebViewActivity reads, so the FAQ
                // opens under this title instead of the fallback.
                var intent = new Intent(context, typeof(InquiryFormWebViewActivity));
                intent.PutExtra("path", url);
                intent.PutExtra("title", "よくある質問");
                context.StartActivity(intent);
            }
        }
    }
}
