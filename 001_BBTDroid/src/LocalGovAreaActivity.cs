/*
 * Shows a page of regional information in a WebView and keeps the action bar in step with the
 * page's browsing history. OnCreate builds the layout and calls Check before the WebView exists,
 * so the plain logo bar appears first. WebviewSet then attaches a MedicoWebViewClient whose events
 * drive OnLoadFinished, ClearHistory, ShowLoginPopUp and SettingGA. Once there is a page to go
 * back to, Check swaps in a custom bar with back and forward buttons and shows the reload item. A
 * failed load is replaced by an error page; tapping that page reloads the saved url and then
 * clears the history.
 */
using System;
using Android.App;
using Android.Webkit;
using Android.Views;
using Android.OS;
using Java.Lang;
using Android.Widget;
using Android.Content;
using BBTCore;

namespace BBT.Droid
{
	[Activity(Label = "@string/localgov_area_title",
	 ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/CustomActivityTheme")]
	public class LocalGovAreaActivity : BaseOnetimeTokenActivity, View.IOnTouchListener
	{
		/// <summary>
		/// Created in WebviewSet; OnDestroy, OnTouch and OnKeyDown dereference it without a null
		/// check.
		/// </summary>
		WebView webView;
		/// <summary>
		/// Start URL chosen by WebviewSetLoad; OnTouch reloads it from the error page.
		/// </summary>
		string url;
		/// <summary>
		/// Armed before a reload so that the client's next history update wipes the back stack and
		/// the error page drops out of it.
		/// </summary>
		bool needClearHistory;

		/// <summary>
		/// Dialog id shared by ShowLoginPopUp, OnCreateDialog and the RemoveDialog calls.
		/// </summary>
		const int ValneVikLoginId = 10001;

		// 地域情報のはじめのタイトル
		TextView title;
		Button bacKIcon;
		Button forwardIcon;

		/// <summary>
		/// Set true once loading starts and false in OnDestroy, so other code can tell whether an
		/// instance is live.
		/// </summary>
		public static bool IsValidActivity { get; private set; }

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.web_page);
			PrepareMenuView();

			// webView is still null at this point, so Check falls through to SetActionbarMenu and
			// the reload item is hidden.
			Check();

			WebviewSet();
		}

		// Webviewの作成
		protected void WebviewSet()
		{

			webView = FindViewById<WebView>(Resource.Id.web);

			webView.Settings.JavaScriptEnabled = true;
			JSBridge jSBridge = new JSBridge();

			// Page scripts reach the bridge object under the name JSBridge.
			webView.AddJavascriptInterface(jSBridge, "JSBridge");
			webView.SetVerticalScrollbarOverlay(true);

			// Lets OnTouch see taps on the error page.
			webView.SetOnTouchListener(this);

			MedicoWebViewClient medicoClient = new MedicoWebViewClient(this);
			medicoClient.LoadingMessage = GetString(Resource.String.webview_loading);
			medicoClient.OnLoadStarted += OnLoadStarted;
			medicoClient.OnLoadFinished += OnLoadFinished;
			medicoClient.ClearHistory += ClearHistory;
			medicoClient.ShowLoginPopUp += ShowLoginPopUp;

			medicoClient.SettingGA += SettingGA;

			webView.SetWebViewClient(medicoClient);


			// Loading starts only after the client is attached, so the first page already raises
			// the client's events.
			WebviewSetLoad();

		}

		/// <summary>
		/// A guest with no stored client token gets the configured URL loaded directly. A signed-in
		/// user gets the fixed area URL, which is passed together with the token to the inherited
		/// LoadOnetimeTokenAndReloadPage.
		/// </summary>
		protected void WebviewSetLoad()
		{

			string clientToken = SharedPreferencesManager.GetClientToken(this.ApplicationContext);

			if (clientToken == null)
			{
				url = Settings.GetStringConfiguration(this.ApplicationContext, "localgov_area_local_user_url");
				webView.LoadUrl(url);
			}
			else
			{
				url = "https://portal.example/localgov/area";

				LoadOnetimeTokenAndReloadPage(url, clientToken);
			}

			IsValidActivity = true;

		}

		// 地域情報TOPのAPIから提供されるタイトルをアクションバーに反映させる。
		protected void SetActionbar()
		{
			ActionBar.SetDisplayUseLogoEnabled(false);
			ActionBar.SetDisplayShowCustomEnabled(true);
			ActionBar.SetDisplayShowHomeEnabled(false);
			ActionBar.SetDisplayShowTitleEnabled(false);

			LayoutInflater inflator = LayoutInflater.From(this);
			// A fresh custom view is inflated on every call, so the click handlers below attach to
			// new buttons and do not pile up on old ones.
			View customActionBarView = inflator.Inflate(Resource.Layout.custom_activity, null);
			ActionBar.CustomView = customActionBarView;

			MenuIsVisible = true;
			InvalidateOptionsMenu();

			bacKIcon = customActionBarView.FindViewById<Button>(Resource.Id.backButton);
			bacKIcon.Click += (object sender, EventArgs e) =>
			{
				webView.GoBack();
				// Check runs right after each navigation so the button states follow the new
				// position in history.
				Check();
			};

			forwardIcon = customActionBarView.FindViewById<Button>(Resource.Id.forwardButton);
			forwardIcon.Click += (object sender, EventArgs e) =>
			{
				webView.GoForward();
				Check();
			};

			title = customActionBarView.FindViewById<TextView>(Resource.Id.custom_actionbar_label);
			title.Text = "地域情報";
		}

		/// <summary>
		/// Restores the standard bar with logo and title and hides the reload item; Check uses it
		/// when there is no page to go back to.
		/// </summary>
		protected void SetActionbarMenu()
		{
			ActionBar.SetDisplayShowCustomEnabled(false);
			ActionBar.SetDisplayHomeAsUpEnabled(false);
			ActionBar.SetDisplayShowHomeEnabled(true);
			ActionBar.SetDisplayUseLogoEnabled(true);
			ActionBar.SetDisplayShowTitleEnabled(true);
			ActionBar.SetHomeButtonEnabled(true);
			ActionBar.SetLogo(Resource.Drawable.apptitle_on);
			ActionBar.Title = "地域情報";

			MenuIsVisible = false;
			InvalidateOptionsMenu();
		}

		//メニューを表示・非表示にするのさboolが必要
		bool MenuIsVisible;

		// 地域情報内でのブラウザバック、ブラウザフォワードを設定
		protected void Check()
		{
			// With history, the custom bar is shown and each button is enabled only when the
			// WebView can move that way. For example, after following one link back is enabled and
			// forward is disabled. Going back to the first page makes CanGoBack false, and the
			// plain bar returns.
			if (webView == null)
			{
				SetActionbarMenu();
				return;
			}

			if (webView.CanGoBack())
			{
				SetActionbar();

				if (!webView.CanGoBack())
				{
					bacKIcon.Enabled = false;
				}
				else
				{
					bacKIcon.Enabled = true;
				}
				if (!webView.CanGoForward())
				{
					forwardIcon.Enabled = false;
				}
				else
				{
					forwardIcon.Enabled = true;
				}
			}
			else
			{
				SetActionbarMenu();
			}
		}

		protected override void OnDestroy()
		{
			// Loading is stopped and both clients are detached before Destroy, so no callbacks
			// reach a finishing activity.
			webView.StopLoading();
			webView.SetWebViewClient(null);
			webView.SetWebChromeClient(null);
			webView.Destroy();

			base.OnDestroy();

			IsValidActivity = false;
		}

		public bool OnTouch(View v, MotionEvent e)
		{
			// Only a finger lift on the error page triggers a retry, and that event is consumed;
			// any other touch returns false and reaches the WebView.
			if (webView.Url == GetString(Resource.String.url_error) && e.Action == MotionEventActions.Up)
			{
				needClearHistory = true;
				webView.LoadUrl(url);
				return true;
			}
			return false;
		}

		public void OnLoadStarted(object sender, EventArgs e)
		{
		}

		// ページ読み込みが終わったときのアクションバーを変更
		public void OnLoadFinished(object sender, ErrorEventArgs e)
		{
			var sView = sender as WebView;
			// A failed load is replaced by the error URL from resources. When that page finishes
			// loading, its own event takes the else branch below.
			if (e.IsErrorOccurred)
			{
				sView.StopLoading();
				sView.LoadUrl(GetString(Resource.String.url_error));
				return;
			}

			if (sView.Url != GetString(Resource.String.url_error))
			{
				Check();
			}
			else
			{
				PrepareMenuView();
				ActionBar.SetDisplayHomeAsUpEnabled(false);
				ActionBar.SetDisplayShowHomeEnabled(true);
				ActionBar.SetDisplayUseLogoEnabled(true);
				ActionBar.SetHomeButtonEnabled(true);
				ActionBar.SetLogo(Resource.Drawable.apptitle_on);
				// Drops history so that back cannot return to the failed page.
				webView.ClearHistory();
			}
		}



		public void ClearHistory(object sender, EventArgs e)
		{
			// Acts once per armed reload, because the flag is reset before the history is cleared.
			if (needClearHistory)
			{
				needClearHistory = false;
				webView.ClearHistory();
			}
		}

		public void ShowLoginPopUp(object sender, EventArgs e)
		{
			// 承認情報連携「ルナルナ」とは 表示
			// ルナルナID作成ボタン
			ShowDialog(ValneVikLoginId);
		}


		public void SettingGA(object sender, string url)
		{
			// Logs the analytics event only for guests, and only for URLs that contain the popup
			// marker.
			if (SharedPreferencesManager.GetClientToken(this.ApplicationContext) == null && url.Contains("ValneVikLoginPoPUp"))
			{
				GATrackEvent("地域情報", "クリック", "ID作成／ログイン　ポップアップ", 1);
			}
		}


		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			// Back walks the web history first and leaves the activity only when there is nothing
			// left to go back to.
			if (keyCode == Keycode.Back && webView.CanGoBack())
			{
				webView.GoBack();
				return true;
			}
			return base.OnKeyDown(keyCode, e);
		}
		#region Menu関連
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{

				case Android.Resource.Id.Home:
					// menuView is inherited; the home button toggles its visibility.
					menuView.ChangeVisiblity();

					break;

				case Resource.Id.web_reload:
					// Reload arms history clearing, then WebviewSet builds a new client and loads
					// the start URL again.
					needClearHistory = true;
					Check();
					WebviewSet();
					break;


			}
			// Every item reports that it was handled, including items not matched above.
			return true;
		}

		#endregion

		protected override void OnStop()
		{
			base.OnStop();
		}

		#region AlartDialog

		protected override Dialog OnCreateDialog(int id, Bundle args)
		{
			// Each button removes the dialog after acting, so the next ShowDialog builds a fresh
			// instance instead of reusing the cached one.
			if (id == ValneVikLoginId) {
				var dialog = new CustomMedicoLoginDialog(this);
				dialog.ClickPositive += (a, b) => {
					Intent intent = new Intent(this, typeof(LunaIDRegisterActivity));
					intent.PutExtra("RegisterFromMedicoDialogKey", true);
					StartActivity(intent);
					this.RemoveDialog(ValneVikLoginId);
				};
				dialog.ClickNegative += (a, b) => {
					Intent intent = new Intent(this, typeof(LunaIDLoginActivity));
					StartActivity(intent);
					this.RemoveDialog(ValneVikLoginId);
				};
				dialog.ClickClose += (a, b) => {
					this.RemoveDialog(ValneVikLoginId);
				};

				return dialog;
			} else {
				return base.OnCreateDialog(id, args);
			}
		}

		#endregion

		#region OriginalMenu
		// メニューの作成
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.menu_only_reload, menu);
			return true;
		}

		//オグションメニューの更新
		public override bool OnPrepareOptionsMenu(IMenu menu)
		{
			// Runs after each InvalidateOptionsMenu in SetActionbar and SetActionbarMenu.
			if (MenuIsVisible)
			{
				menu.FindItem(Resource.Id.web_reload).SetVisible(true);
			}
			else
			{
				menu.FindItem(Resource.Id.web_reload).SetVisible(false);
			}

			return true;
		}
		#endregion

		/// <summary>
		/// Gives the base class access to this WebView.
		/// </summary>
		protected override WebView GetWebView()
		{
			return webView;
		}
	}

}
