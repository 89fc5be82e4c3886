using Android.OS;
using Android.Views;
using Android.Webkit;

namespace BBT.Droid
{
    /// <summary>
    /// Base of the screens that show one web page: the subclass gives the URL, the title and the
    /// client (a BaseWebViewClient). A load error shows the error page; a tap on it goes back to the
    /// failed page, loading it again.
    /// </summary>
    public abstract class BaseWebViewActivity : BaseActivity, View.IOnTouchListener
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
            var client = GetWebViewClient();
            ((BaseWebViewClient)client).OnLoadFinished += OnLoadFinished;
            webView.SetWebViewClient(client);
            webView.SetOnTouchListener(this);
            webView.LoadUrl(GetUrl());
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            if (webView.Url == GetString(Resource.String.error_page) && e.Action == MotionEventActions.Up)
            {
                webView.GoBack();
                return true;
            }
            return false;
        }

        void OnLoadFinished(object sender, ErrorEventArgs e)
        {
            if (e.IsErrorOccurred)
            {
                webView.StopLoading();
                webView.LoadUrl(GetString(Resource.String.error_page));
            }
        }
    }
}
