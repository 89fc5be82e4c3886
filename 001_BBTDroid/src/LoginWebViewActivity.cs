/*
 * Shows a login or registration page in a WebView, while its client decides which URLs stay inside
 * it. LoginWebViewActivity reads the start URL and an entry type from the intent extras and loads
 * the URL. After each load finishes, it sets the title and logs a screen view according to the
 * entry type. LoginWebViewClient shows a spinner while pages load, raises OnLoadFinished with an
 * error flag, and raises ClearHistory after each history update. Its URL hook sends some URLs to
 * other activities or apps, and rewrites inquiry-form URLs with identity parameters and headers
 * before loading them.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using BBTCore;
using Microsoft.Maui.Devices;

namespace BBT.Droid
{
    [Activity(Name = "bbt.droid.LoginWebViewActivity",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        ConfigurationChanges = (Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation),
        Theme = "@style/CustomActivityTheme",
        AllowTaskReparenting = true)]
    public class LoginWebViewActivity : BaseActivity, View.IOnTouchListener
    {
        /// <summary>
        /// Extra key for the start URL; callers set it through this constant.
        /// </summary>
        public const string ExtraPathKey = "path";
        public const string FromWhere = "FromWhere";
        WebView webView;
        string url;
        int type;
        bool needClearHistory;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.login_web_page);
            
            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.ic_header_web_ic);
            ActionBar.Title = "";

            // A missing extra yields 4, which matches no FromWhereType member (they run from 0 to
            // 3). Such a launch takes the final else branches: the home button logs the
            // login-return event, and the title becomes 新規登録.
            type = Intent.GetIntExtra(FromWhere, 4);
            

            webView = FindViewById<WebView>(Resource.Id.login_web);

            webView.Settings.JavaScriptEnabled = true;
            JSBridge jSBridge = new JSBridge();

            webView.AddJavascriptInterface(jSBridge, "JSBridge");

            LoginWebViewClient loginClient = new LoginWebViewClient(this);
            loginClient.LoadingMessage = GetString(Resource.String.webview_loading);
            loginClient.ClearHistory += ClearHistory;
            loginClient.OnLoadFinished += OnLoadFinished;
            webView.SetWebViewClient(loginClient);

            webView.SetVerticalScrollbarOverlay(true);

            webView.SetOnTouchListener(this);

            // Kept so that OnTouch can reload it from the error page.
            url = Intent.GetStringExtra(ExtraPathKey);
            
            webView.LoadUrl(url);
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if(item.ItemId == Android.Resource.Id.Home)
            {
                // Home walks the web history first, except on the error page, where going back
                // would only show the failed page again.
                if (webView.CanGoBack() && webView.Url != GetString(Resource.String.url_error))
                {
                    webView.GoBack();
                }
                else
                {
                    if (type.Equals((int) FromWhereType.FirstFlow))
                    {
                        GATrackEvent("WEB View_ルナルナID作成", "クリック", "「初回フロー_はじめて設定完了」へ戻る", 1);
                    }
                    else if (type.Equals((int)FromWhereType.SettingRegister))
                    {
                        GATrackEvent("WEB View_ルナルナID作成", "クリック", "「設定_ルナルナID作成」へ戻る", 1);
                    }
                    else
                    {
                        GATrackEvent("WEB View_ルナルナIDログイン", "クリック", "「設定_ログイン」へ戻る", 1);
                    }

                    // When the user-auth-error logout flag is stored, the forced re-login screen
                    // opens before this one finishes.
                    if (SharedPreferencesManager.GetUserAuthErrorLogoutFlag(this))
                    {
                        Intent intent = new Intent(this, typeof(LunaIdLoginForLogoutUserActivity));

                        StartActivity(intent);
                    }
                    Finish();
                }
               

            }

            return true;
        }

        protected override void OnDestroy()
        {
            // Loading stops first. The cache clear below passes false, which clears the in-memory
            // cache and leaves disk files in place.
            webView.StopLoading();

            //ここでキャッシュを消去
            webView.ClearCache(false);

            webView.SetWebViewClient(null);
            webView.SetWebChromeClient(null);
            webView.Destroy();

            base.OnDestroy();
        }


        public bool OnTouch(View v, MotionEvent e)
        {
            // Same retry as on the area screen: a finger lift on the error page reloads url and
            // arms history clearing.
            if (webView.Url == GetString(Resource.String.url_error) && e.Action == MotionEventActions.Up)
            {
                needClearHistory = true;
                webView.LoadUrl(url);
                return true;
            }
            return false;
        }


        public void OnLoadFinished(object sender, ErrorEventArgs e)
        {
            var sView = sender as WebView;

            if (e.IsErrorOccurred)
            {
                sView.StopLoading();
                sView.LoadUrl(GetString(Resource.String.url_error));
                return;
            }

            // The title and the logged screen name both follow the entry type read in OnCreate.
            if (sView != null)
            {
                if (type.Equals((int)FromWhereType.SettingLogin))
                {
                    ActionBar.Title = "ログイン";
                    GAManager.GetInstance(this).TrackingView("WEB View_ルナルナIDログイン", this.Class.SimpleName);
                }
                else if (type.Equals((int)FromWhereType.ForceLogin))
                {
                    ActionBar.Title = "ログイン";
                    //強制IDログイン画面を設定
                    GAManager.GetInstance(this).TrackingView("ルナルナLink再ログイン画面", this.Class.SimpleName);
                }
                else
                {
                    ActionBar.Title = "新規登録";
                    GAManager.GetInstance(this).TrackingView("WEB View_ルナルナID作成", this.Class.SimpleName);
                }

            }
        }


        public void ClearHistory(object sender, System.EventArgs e)
        {
            if (needClearHistory)
            {
                needClearHistory = false;
                webView.ClearHistory();
            }
        }

        
        /// <summary>
        /// Values travel as ints in the FromWhere extra: FirstFlow 0, SettingRegister 1,
        /// SettingLogin 2, ForceLogin 3.
        /// </summary>
        public enum FromWhereType
        {
            FirstFlow,
            SettingRegister,
            SettingLogin,
            ForceLogin,
        }
    }
}

namespace BBT.Droid
{
	/// <summary>
	/// One instance serves one WebView and owns its spinner, so the context passed in must be able
	/// to show a dialog.
	/// </summary>
	public class LoginWebViewClient : WebViewClient
    {
		ProgressDialog progressDialog;
		Context context;
		bool loadingFinished = true;
		/// <summary>
		/// Set by OnReceivedError and carried into the next OnLoadFinished event, then reset.
		/// </summary>
		bool isErrorOccurred;
		bool redirect;

		public string LoadingMessage { get; set; }
		public event EventHandler<EventArgs> OnLoadStarted;
		public event EventHandler ClearHistory;
		public event EventHandler<ErrorEventArgs> OnLoadFinished;


		/// <summary>
		/// Prefixes are compared case-insensitively in handleUrlHook; a matching URL is handed to
		/// another app instead of loading here.
		/// </summary>
		private List<string> outsideUrl = new List<string> { "mailto", "tel", "market", "intent", "sms", "https://play.google.com/", "https://www.google.com/maps" };

		public LoginWebViewClient(Context context)
		{
			this.context = context;
			// The spinner is not cancelable, so the user cannot dismiss it while a page loads.
			this.progressDialog = new ProgressDialog(context);
			progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
			progressDialog.SetCancelable(false);
		}

		public override void OnPageStarted(WebView view, string url, Bitmap favicon)
		{
			loadingFinished = false;
			// Shown only when a message is set and the spinner is not already up.
			if (!progressDialog.IsShowing && LoadingMessage != null)
			{
				progressDialog.SetMessage(LoadingMessage);
				progressDialog.Show();
			}

			if (OnLoadStarted != null)
			{
				OnLoadStarted(view, null);
			}
			base.OnPageStarted(view, url, favicon);
		}

		public override void OnPageFinished(WebView view, string url)
		{
			if (!redirect)
			{
				loadingFinished = true;
			}
			// The spinner is dismissed and OnLoadFinished raised only when the load is complete
			// and not flagged as a redirect; otherwise only the redirect flag is cleared.
			if (loadingFinished && !redirect)
			{
				progressDialog.Dismiss();

				if (OnLoadFinished != null)
				{
					var args = new ErrorEventArgs();
					args.IsErrorOccurred = isErrorOccurred;
					// Reset before the event is raised, so one error is reported on only one
					// finish.
					isErrorOccurred = false;
					OnLoadFinished(view, args);
				}
			}
			else
			{
				redirect = false;
			}
			base.OnPageFinished(view, url);
		}

		public override void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
		{
			// Webのロードが失敗した時に来る記述
			// エラーだった時の処理を記載する
			isErrorOccurred = true;
			base.OnReceivedError(view, errorCode, description, failingUrl);
		}

		//override the WebView not to show outside pages
		public override bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			return handleUrlHook(view, url);
		}

        /// <summary>
        /// Overload used on newer platform levels; both overloads share handleUrlHook.
        /// </summary>
        [Android.Annotation.TargetApi(Value = (int)Android.OS.BuildVersionCodes.N)]
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return handleUrlHook(view, request.Url.ToString());
        }


        public override void DoUpdateVisitedHistory(WebView view, string url, bool isReload)
        {
            base.DoUpdateVisitedHistory(view, url, isReload);
            // Raised after every history update; the activity's handler acts only when it has
            // armed a clear.
            if (ClearHistory != null)
            {
                ClearHistory(view, null);
            }  
        }

        /// <summary>
        /// Checks run in order and the first match wins. Returning true means the URL was handled
        /// here and the WebView must not load it; false lets the WebView load it normally.
        /// </summary>
        private bool handleUrlHook(WebView view, string url)
		{
			// A URL containing this text opens ValneVikAboutUseActivity, with the URL as the
			// intent data.
			if (url.Contains("obterix")) 
			{
				Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
				intent.SetClass(context, typeof(ValneVikAboutUseActivity));
				context.StartActivity(intent);
				return true;
			}

			//Inquiry url redirect&header set
			if (url.Contains("/support/inquiry/input") && !url.Contains("Uid=") && !url.Contains("GuestUid=") && InquiryFormWebViewClient.IsInquiryFormHost(context, url)) 
			{
				// Applies only to inquiry-input URLs on an inquiry host that carry neither Uid=
				// nor GuestUid=, so a URL that was already rewritten is not rewritten again.
				Dictionary<string, string> additionalHttpHeaders = new Dictionary<string, string>();

				additionalHttpHeaders.Add("X-PlatformKind", "App_Android");

				if (!string.IsNullOrEmpty(SharedPreferencesManager.GetClientToken(context))) 
				{
					additionalHttpHeaders.Add("X-ClientToken", SharedPreferencesManager.GetClientToken(context));
				}

				additionalHttpHeaders.Add("X-ServiceCode", "App_bbt");

				string osVersion = DeviceInfo.VersionString;

				// Casts context to Activity, so the client must be built with an activity.
				string appVersion = ((Activity)context).PackageManager.GetPackageInfo(((Activity)context).PackageName, PackageInfoFlags.MetaData).VersionName;

				// A '?' after the first character means a query already exists, so the parameters
				// are joined with '&'. Example for a guest: .../support/inquiry/input becomes
				// .../support/inquiry/input?GuestUid=<temporary
				// uid>&Service=LunaTaion&OsVersion=<os>&AppVersion=<app>.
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
					url = url + "Uid=" + SharedPreferencesManager.GetUid(context);
				}
				else 
				{
					url = url + "GuestUid=" + SharedPreferencesManager.GetTemporaryUid(context);
				}
				url = url + "&Service=LunaTaion&OsVersion=" + osVersion +
								"&AppVersion=" + appVersion ;

				view.LoadUrl(url, additionalHttpHeaders);
				return true;
			}
            else if (url.Contains("lnln_ob=1"))
            {
                // URLs with lnln_ob=1 go to whichever app handles a view intent for them.
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                view.Context.StartActivity(intent);
                return true;
            }
            else if (outsideUrl.Exists(e => url.StartsWith(e, StringComparison.OrdinalIgnoreCase)))
			{
				// The URL is parsed into an intent by its scheme. A failure to parse or start it
				// is only logged, and the URL still counts as handled, so the WebView never loads
				// it.
				try 
				{
					view.Context.StartActivity(Intent.ParseUri(url, IntentUriType.Scheme));
				}catch(Exception e)
				{
					Console.WriteLine("Error URL: (" + url + ") " + e.Message);
				}
				return true;
			}
			else 
			{
                return false;
            }
        }
    }

}
