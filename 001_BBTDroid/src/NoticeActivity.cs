using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// お知らせ一覧。一覧はWebページで、開いた時点の最新お知らせ日時を既読として保存しNマークを消す。
    /// </summary>
    [Activity(Name = "bbt.droid.NoticeActivity", Label = "@string/info_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class NoticeActivity : BaseMenuActivity, View.IOnTouchListener
    {
        /// <summary>
        /// Set in OnCreate and used again in OnTouch, OnKeyDown and OnDestroy.
        /// </summary>
        private WebView webView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.web_page);

            CustomMenuActionbar(this, false, Title);
            PrepareMenuView();

            webView = FindViewById<WebView>(Resource.Id.web);
            webView.Settings.JavaScriptEnabled = true;
            // The bridge is exposed to page scripts under the name "JSBridge", which is why
            // JavaScript is enabled first.
            webView.AddJavascriptInterface(new JSBridge(), "JSBridge");
            webView.SetVerticalScrollbarOverlay(true);
            // The touch listener lets a tap on the error page reload the list. See OnTouch.
            webView.SetOnTouchListener(this);

            CommonWebViewClient client = new CommonWebViewClient(this);
            client.LoadingMessage = GetString(Resource.String.loading_message);
            client.OnLoadFinished += OnLoadFinished;
            webView.SetWebViewClient(client);
            LoadNoticeList();

            // 一覧を開いたらNマークは消し、サーバーの最新日時を既読日時にする
            SharedPreferencesManager.SaveIsDisplayNBadgeForNotice(ApplicationContext, false);
            DisplayMenuNmark(false);
            menuView.DisplayNavigationNmark(false);
            // ApplicationContext is read here on the UI thread and outlives this activity, so the
            // background task does not hold on to the activity.
            Context context = ApplicationContext;
            Task.Run(() =>
            {
                string serverDateTime = string.Empty;
                new NoticeFacade().IsNoticePageHasUpdatedContent(SharedPreferencesManager.GetNewNoticeUpdateTime(context), Const.PlatformKind_Android, ref serverDateTime);
                // An empty date leaves the stored read time as it was.
                if (!string.IsNullOrEmpty(serverDateTime))
                {
                    SharedPreferencesManager.SetNewNoticeUpdateTime(context, serverDateTime);
                }
            });
        }

        /// <summary>
        /// 新着お知らせの有無をサーバーに問い合わせ、メニューのNマーク表示有無として保存する。通信するのでUIスレッド外で呼ぶ。
        /// </summary>
        public static bool CheckNewNotice(Context context)
        {
            // The badge flag is overwritten on every call, so a false result also clears a mark
            // that was saved earlier.
            bool hasNew = new NoticeFacade().IsNoticePageHasUpdatedContent(SharedPreferencesManager.GetNewNoticeUpdateTime(context), Const.PlatformKind_Android);
            SharedPreferencesManager.SaveIsDisplayNBadgeForNotice(context, hasNew);
            return hasNew;
        }

        private void LoadNoticeList()
        {
            // Both headers go with every load, including the reload from the error page.
            var headers = new Dictionary<string, string>();
            headers.Add(Const.PlatformKind, Const.PlatformKind_Android);
            headers.Add(Const.NoticeServiceCode, Const.ServiceCode_TaionNote);
            webView.LoadUrl(Const.NoticeListUrl, headers);
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Only a finger lifting on the local error page reloads. Returning true consumes that
            // tap; false leaves every other touch to the WebView.
            if (webView.Url == GetString(Resource.String.error_page) && e.Action == MotionEventActions.Up)
            {
                LoadNoticeList();
                return true;
            }
            return false;
        }

        public void OnLoadFinished(object sender, ErrorEventArgs e)
        {
            if (e.IsErrorOccurred)
            {
                WebView view = sender as WebView;
                // The failed load is stopped before the error page is loaded. The error page's URL
                // is what OnTouch compares against.
                view.StopLoading();
                view.LoadUrl(GetString(Resource.String.error_page));
            }
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Back walks the WebView history first and leaves the screen only when there is no
            // page to go back to.
            if (keyCode == Keycode.Back && webView.CanGoBack())
            {
                webView.GoBack();
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        protected override void OnDestroy()
        {
            // Loading is stopped and the client detached before Destroy, so the client gets no
            // more events from this view.
            webView.StopLoading();
            webView.SetWebViewClient(null);
            webView.Destroy();
            base.OnDestroy();
        }
    }
}
