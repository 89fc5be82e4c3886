/*
 * Hosts a JavaScript-enabled WebView that shows the inquiry form, or any page passed in the
 * extras. The title comes from the intent, or a fixed fallback when none is given. The requested
 * URL is kept in a field, so tapping while the ngURL page is shown reloads the original page.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Webkit;

namespace BBT.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait, Name = "bbt.droid.InquiryFormWebViewActivity", Theme = "@style/CustomActivityTheme")]
    public class InquiryFormWebViewActivity : BaseActivity, View.IOnTouchListener
    {
        WebView webView;
        string url;

        /// <summary>
        /// Extra keys read by GetUrl and GetTitle; InvalidClientTokenActivity uses both to open its
        /// FAQ link here.
        /// </summary>
        public const string ExtraKeyPath = "path";
        public const string ExtraKeyTitle = "title";

        public bool OnTouch(View v, MotionEvent e) {
            // titleでの判定は利用規約でも使われてしまうため、WebViewのURLで判定する
            // タイトル障害時のみ
            if (webView.Url == GetString(Resource.String.ngURL) && e.Action == MotionEventActions.Up) {
                // オフライン取得と渡す
                webView.LoadUrl(url);
                // Returning true consumes the release so the WebView does not also act on it.
                // Every other touch returns false and reaches the WebView normally.
                return true;
            }

            return false;
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.base_webview);

            Title = GetTitle();
            ActionBar.SetDisplayHomeAsUpEnabled(false);        //左上にActivity階層を表す<をつける機能を表示
            ActionBar.SetDisplayShowHomeEnabled(true);          //action barにデフォルトのアプリアイコンを表示
            ActionBar.SetDisplayUseLogoEnabled(true);           //action barにdrawableで指定した品をアイコンとして使う
            ActionBar.SetHomeButtonEnabled(true);               //左上のアイコンをボタンにする
            ActionBar.SetLogo(Resource.Drawable.logo);

            SettingWebView();
            // The field is set before the first load, so a retry from OnTouch always has a URL to
            // reload.
            url = GetUrl();
            webView.LoadUrl(url);
        }

        private void SettingWebView() {
            webView = FindViewById<WebView>(Resource.Id.web_view);
            webView.Settings.JavaScriptEnabled = true;
            // Textzoom 固定
            webView.Settings.TextZoom = 100;
            webView.SetWebViewClient(new InquiryFormWebViewClient(this, GetTitle()));
            webView.SetVerticalScrollbarOverlay(true);
            // オフライン時のタップイベント追加
            webView.SetOnTouchListener(this);
            // Clears the cache, including disk files, on every create, so pages are fetched again.
            webView.ClearCache(true);
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item) {
            if (item.ItemId == Android.Resource.Id.Home) {
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// A non-empty path extra takes priority; otherwise the configured inquiry form URL is
        /// used.
        /// </summary>
        private string GetUrl() {
            var path = Intent.GetStringExtra(ExtraKeyPath);
            if (!string.IsNullOrEmpty(path)) {
                return path;
            }
            return Settings.GetStringConfiguration(this, "valnevik_inquiry_form_url");
        }

        private string GetTitle() {
            var title = Intent.GetStringExtra(ExtraKeyTitle);
            if (!string.IsNullOrEmpty(title)) {
                return title;
            }
            return "ヘルプ/お問い合わせ";
        }
    }
}
