using Android.App;
using Android.Content.PM;
using Android.Webkit;

namespace BBT.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait, Name = "bbt.droid.IDDeletionWebViewActivity", Theme = "@style/CustomActivityTheme")]
    public class IDDeletionWebViewActivity : BaseWebViewActivity
    {
        /// <summary>
        /// The page address comes from the app configuration under "id_deletion_url".
        /// </summary>
        protected override string GetUrl()
        {
            return Settings.GetStringConfiguration(this, "id_deletion_url");
        }

        protected override string GetTitle()
        {
            return GetString(Resource.String.id_deletion_title);
        }

        protected override WebViewClient GetWebViewClient()
        {
            return new IDDeletionWebViewClient(this);
        }

        /// <summary>
        /// Back first steps through the WebView's own page history and closes the screen only when
        /// there is no earlier page or the error page is shown (going back would fail again).
        /// </summary>
        public override void OnBackPressed()
        {
            if (webView.CanGoBack() && webView.Url != GetString(Resource.String.error_page))
            {
                webView.GoBack();
                return;
            }

            base.OnBackPressed();
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
