/*
 * Routes links in a help WebView and shows a spinner while pages load. Page start and finish raise
 * OnLoadStarted and OnLoadFinsihed, the latter with the page title. A load error replaces the page
 * with the help URL from resources. Both ShouldOverrideUrlLoading overloads send URLs to
 * handleUrlHook, which opens help pages in ThermoHelpWebViewActivity and hands other URLs to other
 * activities or apps.
 */
using System;
using System.Collections.Generic;
using Android.Annotation;
using Android.App;
using Android.Graphics;
using Android.Webkit;
using Android.Net;
using Android.Content;

namespace BBT.Droid
{
    class ThermoHelpWebViewClient : WebViewClient
    {
        ProgressDialog progressDialog;

        public event EventHandler<ThermoHelpWebViewArgs> OnLoadFinsihed;
        public event EventHandler<ThermoHelpWebViewArgs> OnLoadStarted;

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            // The dialog is created on the first page start with the WebView's context and then
            // reused. The user cannot cancel it, so it stays until OnPageFinished dismisses it.
            if (progressDialog == null)
            {
                progressDialog = new ProgressDialog(view.Context);
                progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressDialog.SetCancelable(false);
                progressDialog.SetMessage("読み込み中");
            }
            if (!progressDialog.IsShowing)
            {
                progressDialog.Show();
            }

            if (OnLoadStarted != null) OnLoadStarted(this, new ThermoHelpWebViewArgs());
        }

        public override void OnPageFinished(WebView view, string url)
        {
            progressDialog.Dismiss();
            if(OnLoadFinsihed != null)
            {
                OnLoadFinsihed(this, new ThermoHelpWebViewArgs { Title = view.Title });
            }
        }

        public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
            view.StopLoading();
            view.LoadUrl(view.Context.GetString(Resource.String.btyobou_help_url)); //エラー時のフォールバック
        }

        public class ThermoHelpWebViewArgs : EventArgs
        {
            public string Title { get; set; }
        }

        private List<string> outsideUrl = new List<string>(){
            "mailto",
            "tel",
            "market",
            "intent",
            "sms",
            "https://play.google.com/",
            "https://www.google.com/maps"
        };

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return handleUrlHook(view, url);
        }

        /// <summary>
        /// Called on API 24 and later, while the string overload above serves older versions. Both
        /// share handleUrlHook.
        /// </summary>
        [TargetApi(Value = 24)]
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return handleUrlHook(view, request.Url.ToString());
        }

        /// <summary>
        /// Checks run in order and the first match wins. Every path returns true, so this WebView
        /// never follows a link itself.
        /// </summary>
        private bool handleUrlHook(WebView view, string url)
        {
            if (url.Contains("https://secure.okbiz."))
            {
                // Matching URLs open in a new ThermoHelpWebViewActivity with the full URL in the
                // "path" extra.
                var intent = new Intent(view.Context, typeof(ThermoHelpWebViewActivity));
                intent.PutExtra("path", url);
                view.Context.StartActivity(intent);
                return true;
            }

            // The help domain prefix comes from configuration. Matching URLs get their intent from
            // ThermoHelpWebViewActivity.CreateIntent.
            if (url != null && url.StartsWith(Settings.GetStringConfiguration(view.Context, "domain_tnote_help")))
            {
                var intent = ThermoHelpWebViewActivity.CreateIntent(view.Context, url);
                view.Context.StartActivity(intent);
                return true;
            }

            if (url != null && url.StartsWith("inapp://")) {
                StartNextActivity(view.Context, url);
                return true;
            }

            var isHttpUrl = (url != null && url.StartsWith("http://"))
                                || (url != null && url.StartsWith("https://"));
            // Any remaining http or https URL is sent out through ACTION_VIEW to whichever app
            // handles it.
            if (isHttpUrl)
            {
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                view.Context.StartActivity(intent);
                return true;
            }

            if (url.Contains("lnln_ob=1"))
            {
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                view.Context.StartActivity(intent);
                return true;
            }
            // Prefixes match case-insensitively. If parsing fails or no app can take the intent,
            // the exception is logged and the link is still consumed.
            if (outsideUrl.Exists(e => url.StartsWith(e, StringComparison.OrdinalIgnoreCase)))
            {
                try
                {
                    var outsideIntent = Intent.ParseUri(url, IntentUriType.Scheme);
                    outsideIntent.AddCategory(Intent.CategoryBrowsable);
                    // Clearing the component and selector and adding the browsable category means
                    // the parsed URI cannot name a specific component, and only browsable
                    // activities can receive it.
                    outsideIntent.SetComponent(null);
                    outsideIntent.Selector = null;
                    view.Context.StartActivity(outsideIntent);
                }
                catch (Exception x)
                {
                    System.Console.WriteLine("Error URL: (" + url + ") " + x.Message);
                }

                return true;
            }
            return true;
        }

        public void StartNextActivity (Context context, string url) {
            System.Uri uri = new System.Uri(url);
            switch (uri.Host) {
                case "valnevik":
                    break;
            }
        }
    }
}
