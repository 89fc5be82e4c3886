using Android.Annotation;
using Android.Content;
using Android.OS;
using Android.Webkit;

namespace BBT.Droid
{
    /// <summary>
    /// Base client of the ID site's pages. Both ShouldOverrideUrlLoading overloads go through
    /// HandleUrlHook, whose default is the ID account page's routing (app callback, inquiry form,
    /// outside links).
    /// </summary>
    public class BaseWebViewClient : LunaIdManagerWebViewClient
    {
        protected Context context;

        public BaseWebViewClient(Context context) : base(context)
        {
            this.context = context;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return HandleUrlHook(view, url);
        }

        [TargetApi(Value = (int)BuildVersionCodes.N)]
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return HandleUrlHook(view, request.Url.ToString());
        }

        protected virtual bool HandleUrlHook(WebView view, string url)
        {
            return base.ShouldOverrideUrlLoading(view, url);
        }
    }
}
