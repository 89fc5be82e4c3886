// Stands in for the WebView's own request object (android.webkit.WebResourceRequestAdapter): a page the WebView is asked to load.
namespace Android.Webkit
{
    internal sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        internal WebResourceRequest(string url)
        {
            Url = Android.Net.Uri.Parse(url);
        }

        public bool IsForMainFrame => true;

        public Android.Net.Uri? Url { get; }
    }
}
