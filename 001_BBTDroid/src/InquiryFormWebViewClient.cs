/*
 * Drives the inquiry form web view. It shows a blocking spinner while pages load, raises start and
 * finish events, and replaces a failed main-frame load with an offline page. Every navigation
 * passes through handleUrlHook, which checks in order: a fixed secure host prefix opens in a new
 * InquiryFormWebViewActivity, then inquiry input URLs on the configured form host are reloaded
 * with identity parameters and headers, then marked or listed URLs are handed to other apps.
 * Anything left loads normally in this WebView.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Java.Security;

namespace BBT.Droid
{
    public class InquiryFormWebViewClient : WebViewClient
    {
        /// <summary>
        /// Compared case-insensitively against the start of the URL. A match is handed to another
        /// app instead of being loaded here.
        /// </summary>
        List<string> outsideUrl = new List<string> { "mailto", "tel", "market", "intent", "sms", "https://play.google.com/", "https://www.google.com/maps" };

        ProgressDialog progressDialog;

        Context context;

        string title;

        // onLoadFinish event.
        public event EventHandler<EventArgs> OnLoadFinsihed;

        public event EventHandler<EventArgs> OnLoadStarted;

        /// <summary>
        /// The context must be an Activity, because handleUrlHook casts it to read the app version.
        /// A single non-cancelable spinner is created here and reused for every load.
        /// </summary>
        public InquiryFormWebViewClient(Context context, string title)
        {
            this.context = context;
            this.title = title;
            progressDialog = new ProgressDialog(context);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.SetCancelable(false);
            progressDialog.SetMessage("読み込み中");
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            // Shown only when not already visible, so repeated start callbacks before a finish
            // leave a single dialog.
            if (!progressDialog.IsShowing)
            {
                progressDialog.Show();
            }
            if (OnLoadStarted != null)
            {
                OnLoadStarted(this, new EventArgs());
            }
        }

        public override void OnPageFinished(WebView view, string url)
        {
            if (progressDialog != null && progressDialog.IsShowing)
            {
                progressDialog.Dismiss();
            }
            if (OnLoadFinsihed != null)
            {
                OnLoadFinsihed(this, new EventArgs());
            }
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            // Only main-frame failures swap in the offline page. A failing subresource such as an
            // image leaves the page as it is.
            if (request.IsForMainFrame)
            {
                view.StopLoading();
                view.LoadUrl(view.Context.GetString(Resource.String.offLineHtml));
            }
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return this.handleUrlHook(view, url);
        }

        /// <summary>
        /// Overload used from API 24. It sends the request URL through the same hook as the string
        /// overload, so both paths behave alike.
        /// </summary>
        [Android.Annotation.TargetApi(Value = 24)]
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return this.handleUrlHook(view, request.Url.ToString());
        }

        private bool handleUrlHook(WebView view, string url)
        {
            // URLs containing this host prefix open in a new form activity that carries the URL as
            // "path" and the same title. Returning true stops this WebView from navigating.
            var okBizUrl = "https://secure.okbiz.";
            if (url.Contains(okBizUrl))
            {
                Intent intent = new Intent(view.Context, typeof(InquiryFormWebViewActivity));
                intent.PutExtra("path", url);
                intent.PutExtra("title", title);
                view.Context.StartActivity(intent);
                return true;
            }

            var hookUrlTarget = "/support/inquiry/input";
            var uidParam = "Uid=";
            var guestUidParam = "GuestUid=";

            // 問い合わせURL（ID設定あり）
            if (url.Contains(hookUrlTarget) &&
                !url.Contains(uidParam) && !url.Contains(guestUidParam) &&
                IsInquiryFormHost(context, url))
            {
                // Reached only for input form URLs on the configured form host that carry neither
                // Uid= nor GuestUid=. A URL that already has either parameter is left alone, and
                // the token and IDs go to no other host.
                Dictionary<string, string> extraHttpRequestParams = new Dictionary<string, string>();

                extraHttpRequestParams.Add("X-PlatformKind", "App_Android");
                // The client token header is added only when a token exists; the platform and
                // service headers are always sent.
                if (!string.IsNullOrEmpty(SharedPreferencesManager.GetClientToken(context)))
                {
                    extraHttpRequestParams.Add("X-ClientToken", SharedPreferencesManager.GetClientToken(context));
                }
                extraHttpRequestParams.Add("X-ServiceCode", "App_bbt");
                string osVersion = Microsoft.Maui.Devices.DeviceInfo.VersionString;
                string appVersion = ((Activity)context).PackageManager.GetPackageInfo(((Activity)context).PackageName, PackageInfoFlags.MetaData).VersionName;

                // A "?" after the first character means a query already exists, so the new
                // parameters are joined with "&".
                if (url.IndexOf("?") > 0)
                {
                    url += "&";
                }
                else
                {
                    url += "?";
                }

                // With a non-empty client token the account Uid is sent; otherwise the temporary
                // guest UID is sent.
                if (!string.IsNullOrEmpty(SharedPreferencesManager.GetClientToken(context)))
                {
                    url += uidParam + SharedPreferencesManager.GetUid(context);
                }
                else
                {
                    url += guestUidParam + SharedPreferencesManager.GetTemporaryUid(context);
                }

                url += "&Service=LunaTaion&OsVersion=" + osVersion + "&AppVersion=" + appVersion;

                view.LoadUrl(url, extraHttpRequestParams);
                return true;
            }

            // 外部ブラウザ
            if (url.Contains("lnln_ob=1"))
            {
                // URLs carrying this marker are passed to whichever app handles ACTION_VIEW for
                // them, instead of loading here.
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                view.Context.StartActivity(intent);
                return true;
            }

            if (outsideUrl.Exists(e => url.StartsWith(e, StringComparison.OrdinalIgnoreCase)))
            {
                try
                {
                    // IntentUriType.Scheme lets intent: URIs and plain schemes both parse. Adding
                    // the browsable category and clearing the component and selector means the
                    // intent resolves only through its action, data and categories, never to a
                    // component named inside the URI.
                    Intent outsideIntent = Intent.ParseUri(url, IntentUriType.Scheme);
                    outsideIntent.AddCategory(Intent.CategoryBrowsable);
                    outsideIntent.SetComponent(null);
                    outsideIntent.Selector = null;
                    view.Context.StartActivity(outsideIntent);
                }
                catch (Exception e)
                {
                    // A URI that will not parse or has no handling app is only logged. The method
                    // still returns true, so the WebView never tries to load these itself.
                    Console.WriteLine("Error URL: (" + url + ") " + e.Message);
                }

                return true;
            }

            // False lets the WebView load the URL itself.
            return false;
        }

        /// <summary>
        /// Whether the URL is on the inquiry form's own host, the only one the client token and Uid go to.
        /// </summary>
        internal static bool IsInquiryFormHost(Context context, string url)
        {
            var formHost = Android.Net.Uri.Parse(Settings.GetStringConfiguration(context, "valnevik_inquiry_form_url")).Host;
            return string.Equals(Android.Net.Uri.Parse(url).Host, formHost, StringComparison.OrdinalIgnoreCase);
        }
    }
}
