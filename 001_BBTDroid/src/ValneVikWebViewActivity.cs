/*
 * Shows a web page whose URL comes in the "path" extra, under an action bar that shows only the
 * logo. Load results arrive through OnLoadFinished from ValneVikWebViewClient. On an error it
 * loads the error page URL from resources, and a tap on that page reloads the saved URL through
 * OnTouch. The Home button steps back through the web history, except from the error page, and
 * otherwise closes the screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;

namespace BBT.Droid
{
    /// <summary>
    /// データ共有できるサービス一覧などのページを "path" のURLで表示する。ページ内のリンクは ValneVikWebViewClient が外へ渡す。
    /// </summary>
    [Activity(Name = "bbt.droid.ValneVikWebViewActivity", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class ValneVikWebViewActivity : BaseActivity, View.IOnTouchListener
    {
        public const string ExtraPathKey = "path";

        WebView webView;
        /// <summary>
        /// Holds the starting URL, not the current one, so a tap on the error page reloads the
        /// first page.
        /// </summary>
        string url;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.base_webview);

            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.logo);
            ActionBar.Title = "";

            webView = FindViewById<WebView>(Resource.Id.web_view);
            webView.Settings.JavaScriptEnabled = true;
            // JavaScript must be on for pages to call the bridge object, which they reach under
            // the name JSBridge.
            webView.AddJavascriptInterface(new JSBridge(), "JSBridge");
            webView.SetVerticalScrollbarOverlay(true);
            webView.SetOnTouchListener(this);

            var client = new ValneVikWebViewClient(this);
            client.LoadingMessage = GetString(Resource.String.progress_dialog);
            client.OnLoadFinished += OnLoadFinished;
            webView.SetWebViewClient(client);

            url = Intent.GetStringExtra(ExtraPathKey);
            webView.LoadUrl(url);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The error page is an entry in the web history too, so without the URL check Home
                // would step back from it instead of closing the screen.
                if (webView.CanGoBack() && webView.Url != GetString(Resource.String.url_error))
                {
                    webView.GoBack();
                }
                else
                {
                    Finish();
                }
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Only a finger lift on the error page reloads, and returning true consumes it.
            // Returning false lets the WebView handle every other touch as usual.
            if (webView.Url == GetString(Resource.String.url_error) && e.Action == MotionEventActions.Up)
            {
                webView.LoadUrl(url);
                return true;
            }
            return false;
        }

        public void OnLoadFinished(object sender, ErrorEventArgs e)
        {
            var view = sender as WebView;
            if (e.IsErrorOccurred)
            {
                // The failed load is stopped before the error page replaces it.
                view.StopLoading();
                view.LoadUrl(GetString(Resource.String.url_error));
                return;
            }

            var title = view.Title;
            // Pages on that FAQ host and the page titled link_list get fixed titles; any other
            // page keeps its own HTML title.
            if (view.Url.Contains("https://secure.okbiz."))
            {
                title = "よくある質問";
            }
            if (title == "link_list")
            {
                title = "データ共有できるサービス一覧";
            }
            ActionBar.Title = title;
        }

        protected override void OnDestroy()
        {
            // The client is detached before Destroy, so no load callback reaches this activity
            // once it is gone.
            webView.StopLoading();
            webView.SetWebViewClient(null);
            webView.Destroy();
            base.OnDestroy();
        }
    }
}
