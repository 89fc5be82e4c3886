/*
 * Shows a guide page in a WebView and recovers from load failures. OnCreate picks the start URL,
 * either from intent extras or from a stored configuration value, and wires a client whose
 * load-finished event reaches OnLoadFinished. On a load error, OnLoadFinished switches to an
 * internal error page, and OnTouch then reloads the saved url when that page is tapped. The home
 * button walks back through WebView history, and OnDestroy releases the WebView.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Uri = System.Uri;

namespace BBT.Droid
{
    /// <summary>
    /// ご利用ガイドを表示するActivity。
    /// </summary>
    [Activity(Name = "bbt.droid.UtilizationWebViewActivity",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,
        Theme = "@style/CustomActivityTheme",
        AllowTaskReparenting = true)]
    public class UtilizationWebViewActivity : BaseActivity, View.IOnTouchListener
    {
        /// <summary>
        /// ドメイン用のIntentkey。
        /// </summary>
        public const string ExtraDomain = "domain";

        /// <summary>
        /// パス用のIntent Key。
        /// </summary>
        public const string ExtraPathKey = "path";


        /// <summary>
        /// 種別用のIntent Key。
        /// </summary>
        public const string ExtraType = "type";

        /// <summary>
        /// 表示に使うWebViewのインスタンス。
        /// </summary>
        private WebView webView;

        /// <summary>
        /// 初期表示時に読み込むURL。
        /// </summary>
        private string url;

        /// <summary>
        /// OnCreate
        /// </summary>
        /// <param name="savedInstanceState">savedInstanceState</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_utilization);

            // ActionBarのTitle部分にアイコンを設定する。
            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.icon);

            // WebView生成
            this.webView = FindViewById<WebView>(Resource.Id.utilization_webview);
            this.webView.Settings.JavaScriptEnabled = true; // JavaScript使用可

            // JS連携
            var jsBridge = new JSBridge();
            // Page scripts reach the bridge through the global name "JSBridge", which only works
            // because JavaScript was enabled above.
            this.webView.AddJavascriptInterface(jsBridge, "JSBridge");

            // Clientを生成して読込みイベントを登録
            var client = new UtilizationWebViewActivityClient(this);
            client.LoadingMessage = GetString(Resource.String.ios_message_content);
            // OnLoadFinished casts the event sender to WebView, so the client is expected to raise
            // this event with the WebView as sender.
            client.OnLoadFinished += this.OnLoadFinished;

            this.webView.SetWebViewClient(client);
            this.webView.SetVerticalScrollbarOverlay(true);

            // OnTouch returns false for ordinary touches, so scrolling and links still reach the
            // WebView.
            this.webView.SetOnTouchListener(this);

            if (Intent.GetStringExtra(ExtraType) == null)
            {
                url = Intent.GetStringExtra(ExtraDomain) + Intent.GetStringExtra(ExtraPathKey);
            }
            else
            {
                url = Settings.GetStringConfiguration(ApplicationContext, "thermo_help_how_to_sync");
            }

            // The url field keeps the start address so OnTouch can retry it after the error page
            // has replaced it.
            this.webView.LoadUrl(url);

            //広告
            var adView = FindViewById<BannerView>(Resource.Id.viewBanner);
            adView.Visibility = ViewStates.Visible;
            adView.Load(BBTCore.AdParam.Position.usageGuide_bottom);
        }

        /// <summary>
        /// Itemが選択された時に呼ばれる。
        /// </summary>
        /// <param name="item">選択されたメニュー</param>
        /// <returns>きちんと処理されたきはtrue、そうでなければfalseを返却する。</returns>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    var title = ActionBar.Title;
                    // Going back is skipped on the error page, so home then closes the activity.
                    // Both branches return true, so the base handler never sees the home item.
                    if (webView.CanGoBack() && webView.Url != GetString(Resource.String.url_internal_server_error))
                    {
                        this.webView.GoBack();
                    }
                    else
                    {
                        Finish();
                    }

                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// OnDestroy
        /// </summary>
        protected override void OnDestroy()
        {
            // Loading stops and both clients are detached before Destroy, so no callbacks reach an
            // activity that is being torn down. ClearCache(false) clears only the in-memory cache
            // and keeps disk files.
            this.webView.StopLoading();
            this.webView.ClearCache(false);
            this.webView.SetWebViewClient(null);
            this.webView.SetWebChromeClient(null);
            this.webView.Destroy();
            base.OnDestroy();
        }

        /// <summary>
        /// ワンタッチリロードへの表示時はリロード可能とする。
        /// </summary>
        /// <param name="v">対象となるView</param>
        /// <param name="e">イベント情報</param>
        /// <returns>実行結果</returns>
        public bool OnTouch(View v, MotionEvent e)
        {
            //再読み込み可能なのは5xxエラー画面のみ
            if (webView.Url == GetString(Resource.String.url_internal_server_error)
               && e.Action == MotionEventActions.Up)
            {
                // This runs only when the finger lifts while the error page is shown. It reloads
                // the saved start url rather than the error page, and consumes the event.
                this.webView.LoadUrl(url);
                return true;
            }

            return false;
        }

        /// <summary>
        /// WebView読み込み完了時発火イベントを処理する。
        /// </summary>
        /// <param name="sender">呼出もと</param>
        /// <param name="e">イベント情報</param>
        public void OnLoadFinished(object? sender, ErrorEventArgs e)
        {
            var webView = sender as WebView;

            // エラー発生時はエラー画面へ
            if (e.IsErrorOccurred)
            {
                // Returning right after loading the error page skips the title update below, so
                // the action bar keeps its previous title.
                webView.StopLoading();

                webView.LoadUrl(GetString(Resource.String.url_internal_server_error));

                return;
            }

            // The page title is the default, replaced for a certain host prefix and then for the
            // page titled "link_list". The analytics check below uses the final title.
            var title = webView.Title;
            if (webView.Url.Contains("https://secure.okbiz."))
            {
                title = "よくある質問";
            }
            if (title == "link_list")
            {
                title = "データ共有できるサービス一覧";
            }
            ActionBar.Title = title;

            if (title == "サービス間でデータ共有する")
            {
                // A screen view is recorded only for this one title, with the activity's simple
                // class name as the screen class.
                GAManager.GetInstance(this).TrackingView(
                    "お客様サポート_サービス間でデータ共有する",
                    this.Class.SimpleName);
            }
        }
    }
}
