using System;
using Android.Annotation;
using Android.Content;
using Android.OS;
using Android.Webkit;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// Client of the app's general web pages (announcements, notices, columns, surveys). It works
    /// as the hospital client (loading dialog, error flag, outside links, login pop-up marker), but
    /// only a screen that shows the login pop-up takes the pop-up markers, and announcement and
    /// notice pages send each page they reach to analytics, links to other sites included.
    /// </summary>
    public class CommonWebViewClient : MedicoWebViewClient
    {
        private Context context;
        private bool isShowLoginPopUp;

        /// <summary>
        /// Set by the screen for an announcement page.
        /// </summary>
        public bool isInformation;

        /// <summary>
        /// Set by the screen for a notice page; also turned on once the page reaches a notice
        /// detail.
        /// </summary>
        public bool isNoticeDetail;

        public CommonWebViewClient(Context context) : this(context, false)
        {
        }

        public CommonWebViewClient(Context context, bool isShowLoginPopUp) : base(context)
        {
            this.context = context;
            this.isShowLoginPopUp = isShowLoginPopUp;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            if ((isInformation || isNoticeDetail) && !string.IsNullOrEmpty(view.Title))
            {
                GAManager.GetInstance(context).TrackingView(view.Title, context.GetType().Name);
            }

            base.OnPageFinished(view, url);
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return HandleCommonUrlHook(url) || base.ShouldOverrideUrlLoading(view, url);
        }

        [TargetApi(Value = (int)BuildVersionCodes.N)]
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return HandleCommonUrlHook(request.Url.ToString()) || base.ShouldOverrideUrlLoading(view, request);
        }

        /// <summary>
        /// True for a login pop-up marker on a screen without the pop-up: the marker is dropped,
        /// since the hospital client would raise ShowLoginPopUp with no handler.
        /// </summary>
        private bool HandleCommonUrlHook(string url)
        {
            isNoticeDetail |= url.StartsWith(Const.NoticeDetailUrl, StringComparison.Ordinal);

            return !isShowLoginPopUp && (url.Contains("ValneVikLoginPoPUp") || url.Contains("ValneVikNotLoginSaitama"));
        }
    }
}
