/*
 * Shows one column page in a WebView under a custom title bar with back and forward arrows, and
 * can pop up an ID login/registration dialog. OnCreate reads the intent extras and wires the
 * WebView, its JavaScript bridge and a CommonWebViewClient. It then either loads the page with
 * extra request headers or passes the URL and a stored client token to
 * LoadOnetimeTokenAndReloadPage. The client's OnLoadFinished event refreshes the arrows and swaps
 * in an error page on failure, after which a tap on that page reloads the saved url. The static
 * IsValidActivity flag is raised only on the no-token path and lowered in OnDestroy.
 */
using System;
using BBTCore;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Interop;

namespace BBT.Droid
{
    /// <summary>
    /// Locked to portrait; listing Orientation and KeyboardHidden in ConfigurationChanges keeps the
    /// activity, and with it the loaded WebView, alive instead of recreating it when those change.
    /// </summary>
    [Activity (Name = "bbt.droid.ColumnWebViewActivity", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]            
    public class ColumnWebViewActivity : BaseOnetimeTokenActivity, View.IOnTouchListener
    {
        // 関連記事をクリックしたときのアクティビティ遷移
        #region Intent遷移

        private WebView webView;

        /// <summary>
        /// Intent extra keys: ExtraPath holds the URL to load and ColumnTitle the header text,
        /// while a non-empty FromPage or FromToken selects the token-based paths in OnCreate.
        /// </summary>
        public const string ExtraPath = "path";
        public const string ColumnTitle = "ColumnTitle";
        public const string FromPage = "FromPage";
        public const string FromToken = "FromToken";

        private String columnTitle;
        private String url;

        private TextView title;
        private Button bacKIcon;
        private Button forwardIcon;

        private bool needClearHistory = false;

        // ルナルナリンク/ルナルナ紐付けID
        private const int ValneVikLoginId = 10001;

        /// <summary>
        /// Set true in OnCreate only when the caller passed FromPage but no client token is stored,
        /// and reset in OnDestroy; other classes can read it but only this one writes it.
        /// </summary>
        public static bool IsValidActivity { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.common_webview_activity);

            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(false);
            ActionBar.SetDisplayShowTitleEnabled(false);

            View mCustomeView = LayoutInflater.From(this).Inflate(Resource.Layout.column_title_bar, null);
            ActionBar.CustomView = mCustomeView;

            this.columnTitle = Intent.GetStringExtra(ColumnTitle);

            title = FindViewById<TextView>(Resource.Id.header_title);
            
            bacKIcon = FindViewById<Button>(Resource.Id.icon_back);
            // The arrows step through the WebView history and then re-run Check so their enabled
            // state follows the new position.
            bacKIcon.Click += delegate
            {
                webView.GoBack();
                Check();
            };
            forwardIcon = FindViewById<Button>(Resource.Id.icon_forward);
            forwardIcon.Click += delegate
            {
                webView.GoForward();
                Check();
            };
            this.title.Text = columnTitle;

            webView = FindViewById<WebView>(Resource.Id.content_web_view);
            // Runs before any page is loaded, so both arrows start disabled on a fresh WebView
            // with no history.
            Check();

            webView.Settings.JavaScriptEnabled = true; 
            JSBridge bridge = new JSBridge();
            // The bridge object is exposed to page scripts under the name JSBridge, which depends
            // on JavaScript being enabled on the line above.
            this.webView.AddJavascriptInterface(bridge, "JSBridge");
            webView.SetVerticalScrollbarOverlay(true);
            webView.SetOnTouchListener(this);

            CommonWebViewClient client = new CommonWebViewClient(this, true);
            
            client.LoadingMessage = GetString(Resource.String.loading_message);
            // Both events are raised by the client, so finished loads and the login popup are
            // driven from web content rather than from this activity.
            client.OnLoadFinished += OnLoadFinished;
            client.ShowLoginPopUp += ShowLoginPopUp;
            webView.SetWebViewClient(client);

            url = Intent.GetStringExtra(ExtraPath);
            var headers = new System.Collections.Generic.Dictionary<string, string>();
            // Without FromPage the page is loaded directly with a Referer and a platform header;
            // with FromPage the stored client token decides the path.
            if (string.IsNullOrEmpty(Intent.GetStringExtra(FromPage)))
            {
                headers.Add("Referer", "https://columns.example/columdblist");
                headers.Add("X-PlatformKind", "App_Android");
            }
            else
            {
                string token = SharedPreferencesManager.GetClientToken(this.ApplicationContext);
                if (token != null)
                {
                    // With a token the load is delegated to the base class and OnCreate returns
                    // early, so the header-based LoadUrl at the end never runs. Without FromToken
                    // the intent's path is first replaced by a fixed URL, which is also what
                    // OnTouch reloads later.
                    if (!string.IsNullOrEmpty(Intent.GetStringExtra(FromToken)))
                    {
                        LoadOnetimeTokenAndReloadPage(url, token);
                        return;
                    }
                    else
                    {
                        url = "https://clinic.example/ap";
                        LoadOnetimeTokenAndReloadPage(url, token);
                        return;
                    }
                }
                else
                {
                    // No token: the page is loaded with platform and service-code headers and
                    // IsValidActivity is raised.
                    IsValidActivity = true;
                    headers.Add("X-PlatformKind", "App_Android");
                    headers.Add("X-ServiceCode", "App_bbt");
                }
            }

            webView.LoadUrl(url, headers);
        }

        /// <summary>
        /// Mirrors the WebView history into the arrows: each button is enabled exactly when the
        /// WebView can move in that direction.
        /// </summary>
        protected void Check()
        {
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

        protected override void OnDestroy()
        {
            // The clients are detached and the WebView destroyed before base.OnDestroy so no late
            // callback reaches the finishing activity; IsValidActivity is cleared here to match
            // the set in OnCreate.
            webView.StopLoading();
            webView.SetWebViewClient(null);
            webView.SetWebChromeClient(null);
            webView.Destroy();
            IsValidActivity = false;
            base.OnDestroy();
        }

        /// <summary>
        /// オプションメニューアイテム押下時の動作
        /// </summary>
        /// <returns>The options item selected.</returns>
        /// <param name="item">Item.</param>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // 閉じるボタンを押下
                case Resource.Id.action_close:
                    {
                        // The tracked label is the header text plus a closing suffix, so a header
                        // of "A" gives the label "A_閉じる".
                        string titleName = title.Text;
                        GATrackEvent("コラム詳細", "クリック",
                                 titleName + "_閉じる", 1);
                        Finish();
                        return true;
                    }
              
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// タッチを検出して実行する。
        /// </summary>
        /// <param name="v"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool OnTouch(View v, MotionEvent e)
        {
            // While the error page is showing, lifting a finger retries the saved url and consumes
            // the touch; any other touch returns false so the WebView handles it normally.
            if (webView.Url == GetString(Resource.String.error_page) && e.Action == MotionEventActions.Up)
            {
                webView.LoadUrl(url);
                return true;
            }
            return false;
        }

        /// <summary>
        /// ルナルナリンク/ルナルナ紐付けのポップアップ
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">パラメータ</param>
        public void ShowLoginPopUp(Object sender, EventArgs e)
        {
            // Shows the managed dialog by id; the dialog itself is built in OnCreateDialog.
            ShowDialog(ValneVikLoginId);
        }

        /// <summary>
        /// カスタムダイアログを動かす
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="args">Args</param>
        /// <returns>Dialog</returns>
        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            Dialog dialog;
            // Each button logs a click event, may start the registration or login activity, and
            // calls RemoveDialog so the next ShowDialog builds a fresh dialog instead of reusing
            // the cached one.
            if (id == ValneVikLoginId)
            {
                CustomMedicoLoginDialog alert = new CustomMedicoLoginDialog(this);

                alert.ClickPositive += delegate
                {
                    GATrackEvent("病院受診内_ID作成／ログインポップアップ", "クリック", "ルナルナID新規作成", 1);
                    var intent = new Intent(this, typeof(LunaIDRegisterActivity));
                    // The boolean extra tells the registration screen it was opened from this
                    // dialog.
                    intent.PutExtra("RegisterFromMedicoDialogKey", true);
                    this.StartActivity(intent);
                    RemoveDialog(ValneVikLoginId);
                };

                alert.ClickNegative += delegate
                {
                    GATrackEvent("病院受診内_ID作成／ログインポップアップ", "クリック", "ルナルナIDログイン", 1);
                    var intent = new Intent(this, typeof(LunaIDLoginActivity));
                    this.StartActivity(intent);
                    RemoveDialog(ValneVikLoginId);
                };

                alert.ClickClose += delegate
                {
                    GATrackEvent("病院受診内_ID作成／ログインポップアップ", "クリック", "ポップアップを閉じる", 1);
                    RemoveDialog(ValneVikLoginId);
                };
                
                dialog = alert;
            }
            else
            {
                // Any other id falls through to the platform default.
                dialog = base.OnCreateDialog(id, args);
            }

            return dialog;
        }

        /// <summary>
        /// loading完了画面
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">パラメータ</param>
        public void OnLoadFinished(Object sender, ErrorEventArgs e)
        {
            WebView view = sender as WebView;
            // Refreshes the arrows after every finished load, success or error.
            this.Check();
            // On error the current load is stopped and the error page resource is loaded in its
            // place, which arms the retry in OnTouch.
            if (e.IsErrorOccurred)
            {
                view.StopLoading();
                view.LoadUrl(GetString(Resource.String.error_page));
            }
            else
            {
                // On success the header is reset to the column title taken from the intent.
                this.title.Text = this.columnTitle;
            }
        }

        /// <summary>
        /// create menu
        /// </summary>
        /// <returns>The options menu.</returns>
        /// <param name="menu">Menu.</param>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.top_menu, menu);
            return true;
        }

        /// <summary>
        /// Hands this activity's WebView to the base class.
        /// </summary>
        protected override WebView GetWebView()
        {
            return webView;
        }

        #endregion
    }
}
