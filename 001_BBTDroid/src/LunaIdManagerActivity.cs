/*
 * Shows an account-management web page in a WebView. The activity loads the URL from the path
 * extra and subscribes to LunaIdManagerWebViewClient. The client shows a spinner while pages load,
 * records errors and raises OnLoadFinished with an error flag when a load completes. On an error
 * the activity swaps in a fallback page. A tap there reloads the original URL and arms
 * needClearHistory, so the next visited-history update wipes the back stack. The client also
 * diverts certain URLs to external intents, and rewrites inquiry-form URLs with identifying
 * headers and query parameters.
 */
using System;
using Android.Annotation;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using JavaObject = Java.Lang.Object;
using Microsoft.Maui.Devices;

namespace BBT.Droid
{
    [Activity(Name = "bbt.droid.LunaIdManagerActivity",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme", AllowTaskReparenting = true)]
    public class LunaIdManagerActivity : BaseActivity, View.IOnTouchListener
    {
        public const string ExtraPathKey = "path";
        private WebView webView;
        /// <summary>
        /// The original URL is kept so a tap on the error page can reload it.
        /// </summary>
        private string url;
        /// <summary>
        /// One-shot flag set by OnTouch and consumed by ClearHistory.
        /// </summary>
        private bool needClearHistory;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_lunaid_webview);

            this.ActionBar.SetDisplayHomeAsUpEnabled(false);
            this.ActionBar.SetDisplayShowHomeEnabled(true);
            this.ActionBar.SetDisplayUseLogoEnabled(true);
            this.ActionBar.SetHomeButtonEnabled(true);
            this.ActionBar.SetLogo(Resource.Drawable.Header_Logo_SingleScreen);
            this.ActionBar.Title = "";

            this.webView = this.FindViewById<WebView>(Resource.Id.luna_id_manager_web_view);
            this.webView.Settings.JavaScriptEnabled = true;
            JSBridge jsBridge = new JSBridge();
            // The bridge object is exposed to page scripts under the name JSBridge, which relies
            // on JavaScript being enabled just above.
            webView.AddJavascriptInterface(jsBridge, "JSBridge");
            LunaIdManagerWebViewClient client = new LunaIdManagerWebViewClient(this);
            // LoadingMessage is set before the client is attached because OnPageStarted shows the
            // spinner only when a message exists.
            client.LoadingMessage = GetString(Resource.String.progress_dialog);
            client.ClearHistory += this.ClearHistory;
            client.OnLoadFinished += this.OnLoadFinished;
            this.webView.SetWebViewClient(client);
            webView.SetVerticalScrollbarOverlay(true);
            webView.SetOnTouchListener(this);
            this.url = Intent.GetStringExtra(ExtraPathKey);
            webView.LoadUrl(this.url);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The error-page URL comes from a string resource and is compared literally. On
                // that page Home closes the screen rather than stepping back in history.
                if (webView.CanGoBack() && (webView.Url != GetString(Resource.String.lunaid_can_not_load_url)))
                {
                    // 一つ前に戻る
                    webView.GoBack();
                }
                else
                {
                    //　前の画面に戻る
                    Finish();
                }
            }
            return true;
        }

        protected override void OnDestroy()
        {
            // Teardown order: stop the load, clear only the in-memory cache (false leaves disk
            // files), and detach both clients so no callback reaches this activity. Then the
            // WebView is destroyed before the base call.
            this.webView.StopLoading();
            this.webView.ClearCache(false);
            this.webView.SetWebViewClient(null);
            this.webView.SetWebChromeClient(null);
            this.webView.Destroy();
            base.OnDestroy();
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Only the finger-up action on the error page triggers the reload and is consumed;
            // every other touch returns false, so the WebView handles it normally.
            if (this.webView.Url == GetString(Resource.String.lunaid_can_not_load_url) && e.Action == MotionEventActions.Up)
            {
                // エラー表示画面でリロードする為のオーバーライド
                this.needClearHistory = true;
                this.webView.LoadUrl(this.url);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void OnLoadFinished(object sender, ErrorEventArgs e)
        {
            var view = sender as WebView;
            // The fallback page load goes through the client again. When it finishes without error
            // the flag is false, and the title branch runs.
            if (e.IsErrorOccurred)
            {
                view.StopLoading();
                view.LoadUrl(GetString(Resource.String.lunaid_can_not_load_url));
            }
            else
            {
                if (view != null)
                {
                    this.ActionBar.Title = "ルナルナID管理";
                }
            }
        }

        public void ClearHistory(object sender, EventArgs e)
        {
            // 表示の為に取得した情報は履歴に残したくないので削除する
            if (this.needClearHistory)
            {
                this.needClearHistory = false;
                this.webView.ClearHistory();
            }
        }
    }

    public class LunaIdManagerWebViewClient : WebViewClient
    {
        private ProgressDialog progressDialog;
        private bool isErrorOccurred;
        private bool redirect;
        private Context context;
        public string LoadingMessage { get; set; }

        public event EventHandler<EventArgs> OnLoadStarted;
        public event EventHandler ClearHistory;
        public event EventHandler<ErrorEventArgs> OnLoadFinished;

        private bool loadingFinished = true;
        /// <summary>
        /// Prefixes compared case-insensitively with StartsWith in handleUrlHook; matching URLs are
        /// handed to other apps instead of loading in the WebView.
        /// </summary>
        private System.Collections.Generic.List<string> outsideUrl = new System.Collections.Generic.List<string>
        {
            "mailto",
            "tel",
            "market",
            "intent",
            "sms",
            "https://play.google.com/",
            "https://www.google.com/maps"
        };
        public LunaIdManagerWebViewClient(Context context)
        {
            this.context = context;
            // One non-cancelable spinner is reused for every load, and the IsShowing check in
            // OnPageStarted keeps it from being shown twice.
            this.progressDialog = new ProgressDialog(context);
            this.progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            this.progressDialog.SetCancelable(false);
        }
        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            this.loadingFinished = false;
            if (!this.progressDialog.IsShowing
                   && this.LoadingMessage != null)
            {
                this.progressDialog.SetMessage(LoadingMessage);
                this.progressDialog.Show();
            }
            if (this.OnLoadStarted != null)
            {
                OnLoadStarted(view, null);
            }
            base.OnPageStarted(view, url, favicon);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            if (!this.redirect)
            {
                this.loadingFinished = true;
            }
            // When a load completes, the spinner is dismissed and the accumulated error flag is
            // reported and reset, so one load's error is not reported for the next.
            if (loadingFinished && !this.redirect)
            {
                this.progressDialog.Dismiss();
                if (this.OnLoadFinished != null)
                {
                    var args = new ErrorEventArgs();
                    args.IsErrorOccurred = this.isErrorOccurred;
                    // リセット
                    this.isErrorOccurred = false;
                    this.OnLoadFinished(view, args);
                }
            }
            else
            {
                this.redirect = false;
            }
            base.OnPageFinished(view, url);
        }

        public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
            // This only records the error; it is reported by OnPageFinished when the failed load
            // ends.
            this.isErrorOccurred = true;
            base.OnReceivedError(view, errorCode, description, failingUrl);
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return this.handleUrlHook(view, url);
        }

        /// <summary>
        /// Android 7.0 and later call this request overload, earlier versions the string overload.
        /// Both share handleUrlHook, where true stops the WebView from loading the URL itself.
        /// </summary>
        [TargetApi(Value = (int)BuildVersionCodes.N)]
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return this.handleUrlHook(view, request.Url.ToString());
        }

        public override void DoUpdateVisitedHistory(WebView view, string url, bool isReload)
        {
            // The event is raised after the base update, so the activity clears a history that
            // already includes the new entry.
            base.DoUpdateVisitedHistory(view, url, isReload);
            if (this.ClearHistory != null)
            {
                ClearHistory(view, null);
            }
        }

        /// <summary>
        /// Branches are tested in order and the first match wins; returning false lets the WebView
        /// load the URL.
        /// </summary>
        private bool handleUrlHook(WebView view, string url)
        {
            if (url.Contains("obterix"))
            {
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                context.StartActivity(intent);
                return true;
            }
            else if (url.Contains("/support/inquiry/input") && !url.Contains("Uid=") && !url.Contains("GuestUid=") && InquiryFormWebViewClient.IsInquiryFormHost(context, url))
            {
                // Inquiry-form URLs that pass IsInquiryFormHost and carry no Uid or GuestUid
                // parameter are reloaded with platform and service headers, plus the client token
                // when present. The added parameters make a rewritten URL fail this test if it is
                // checked again.
                var additionalHttpHeaders = new System.Collections.Generic.Dictionary<string, string>();
                additionalHttpHeaders.Add("X-PlatformKind", "App_Android");

                if (!string.IsNullOrEmpty(SharedPreferencesManager.GetClientToken(context)))
                {
                    additionalHttpHeaders.Add("X-ClientToken", SharedPreferencesManager.GetClientToken(context));
                }

                additionalHttpHeaders.Add("X-ServiceCode", "App_bbt");

                var deviceInfo = DeviceInfo.Current;
                string osVersion = deviceInfo.VersionString;

                // Context is cast to Activity here, so this branch requires the client to be built
                // with an Activity, as LunaIdManagerActivity does.
                PackageManager manager = ((Activity)context).PackageManager;
                var info = manager.GetPackageInfo(((Activity)context).PackageName, PackageInfoFlags.MetaData);
                string appVersion = info.VersionName;

                // Example: a URL ending in /support/inquiry/input becomes
                // .../input?Uid=<uid>&Service=LunaTaion&OsVersion=<os>&AppVersion=<version>; a URL
                // that already has a query gets & instead of ?. Without a client token, GuestUid
                // with the temporary uid is used instead.
                if (url.IndexOf("?") > 0)
                {
                    url += "&";
                }
                else
                {
                    url += "?";
                }

                if (!string.IsNullOrEmpty(SharedPreferencesManager.GetClientToken(context)))
                {
                    url += "Uid=" + SharedPreferencesManager.GetUid(context);
                }
                else
                {
                    url += "GuestUid=" + SharedPreferencesManager.GetTemporaryUid(context);
                }

                url += "&Service=LunaTaion&OsVersion=" + osVersion + "&AppVersion=" + appVersion;
                view.LoadUrl(url, additionalHttpHeaders);
                return true;
            }
            else if (url.Contains("lnln_ob=1"))
            {
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                view.Context.StartActivity(intent);
                return true;
            }
            else if (this.outsideUrl.Exists(e => url.StartsWith(e, StringComparison.OrdinalIgnoreCase)))
            {
                try
                {
                    var outsideIntent = Intent.ParseUri(url, IntentUriType.Scheme); // 外部リンクの場合はIntent.parseUriを使用
                    // The browsable category is added and the component and selector are cleared,
                    // so the parsed intent is resolved only by its action, data and category.
                    outsideIntent.AddCategory(Intent.CategoryBrowsable);
                    outsideIntent.SetComponent(null);
                    outsideIntent.SetSelector(null);
                    view.Context.StartActivity(outsideIntent);
                }
                catch (Exception e)
                {
                    // Failures are only logged, and the method still returns true, so the WebView
                    // never loads these URLs itself.
                    System.Console.WriteLine("Error URL: (" + url + ") " + e.Message);
                }
                return true;
            }
            return false;
        }
    }
}
