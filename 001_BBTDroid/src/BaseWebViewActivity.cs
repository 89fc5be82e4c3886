using Android.OS;
using Android.Webkit;

namespace BBT.Droid
{
    /// <summary>
    /// Base of the screens that show one web page: the subclass gives the URL, the title and the
    /// client.
    /// </summary>
    public abstract class BaseWebViewActivity : BaseActivity
    {
        protected WebView webView;

        protected abstract string GetUrl();
        protected abstract string GetTitle();
        protected abstract WebViewClient GetWebViewClient();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.base_webview);

            Title = GetTitle();
            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.logo);

            webView = FindViewById<WebView>(Resource.Id.web_view);
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.TextZoom = 100;
            webView.SetWebViewClient(GetWebViewClient());
            webView.LoadUrl(GetUrl());
        }
    }
}
