// Stand-in for Android.Webkit.WebViewClient (Mono.Android): the callbacks a WebView makes as it loads pages, with Android's defaults.
using Android.Graphics;

namespace Android.Webkit
{
    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return false;
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return ShouldOverrideUrlLoading(view, request.Url!.ToString());
        }

        public virtual void OnPageStarted(WebView view, string url, Bitmap? favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual void DoUpdateVisitedHistory(WebView view, string url, bool isReload)
        {
        }

        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
        }

        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            if (request.IsForMainFrame)
            {
                OnReceivedError(view, error.ErrorCode, error.Description, request.Url!.ToString());
            }
        }
    }
}
