/*
 * Generic WebView screen that builds a URL from intent extras and loads it through a
 * CommonWebViewClient or an EnqueteWebViewClient. It titles the action bar once each page
 * finishes. OnCreate picks the client and URL from the extras. OnLoadFinished, raised by the
 * client, swaps in an error page on failure, otherwise chooses the title and sends a screen view
 * to GAManager, and then loads the optional Script. OnTouch retries the original url when the
 * error page is tapped, and the Home button closes the screen after logging the title.
 */
using System;
using BBTCore;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Interop;

namespace BBT.Droid
{
    [Activity (Name="bbt.droid.CommonWebViewActivity", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]            
    public class CommonWebViewActivity : BaseActivity , View.IOnTouchListener
    {
        #region Intent遷移
        private WebView webView;
        /// <summary>
        /// Taken from the script extra in OnCreate and loaded after every finished page while it is
        /// non-null.
        /// </summary>
        public string Script { get; set; }

        /// <summary>
        /// Intent extra keys. The URL is ExtraDomain plus ExtraPath, or a configured domain plus
        /// ExtraPath when ExtraIsFromkiyaku is true. The boolean flags and the title strings below
        /// steer OnCreate and OnLoadFinished.
        /// </summary>
        public const string ExtraDomain = "domain";
        public const string ExtraPath = "path";
        public const string ExtraScript = "script";
        /// <summary>
        /// おしらせ詳細からの遷移であるかどうか。（GAで手動でページ遷移を送る必要があるが、おしらせ詳細→他社サイトへのハイパーリンク→商品詳細に画面遷移した際も同様に送るため、フラグで制御する）
        /// </summary>
        public const string ExtraInformation = "information";
        public const string ExtraEnquete = "Enquete";
        public const string ExtraCallingActivityIsBaseKnowledge = "isBaseKnowledge";
        /// <summary>
        /// クイックメニュー詳細からのチェック名
        /// </summary>
        public const string Column = "Column";
        public const string ColumnTitle = "ColumnTitle";
        public const string NoticeTitle = "NoticeTitle";
        public const string ValnevikFAQTitle = "ValnevikFAQTitle";
        public const string ExtraIsFromkiyaku = "ExtraIsFromkiyaku";

        /// <summary>
        /// columnTitle is set only when the Column flag is on; url is kept so OnTouch can reload
        /// it.
        /// </summary>
        string columnTitle;
        string url;

        /// <summary>
        ///　onCreate
        /// </summary>
        /// <param name="bundle"></param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView (Resource.Layout.common_webview_activity);
            
            // Home is shown as a logo with no up arrow and no title text, and stays clickable so
            // OnOptionsItemSelected receives Android.Resource.Id.Home.
            ActionBar.SetDisplayHomeAsUpEnabled (false);
            ActionBar.SetDisplayShowHomeEnabled (true);
            ActionBar.SetDisplayUseLogoEnabled (true);
            ActionBar.SetHomeButtonEnabled (true);
            ActionBar.SetLogo(Resource.Drawable.logo);
            ActionBar.Title = "";

            webView = FindViewById<WebView> (Resource.Id.content_web_view);
            webView.Settings.JavaScriptEnabled = true; 
            JSBridge bridge = new JSBridge();
            this.webView.AddJavascriptInterface(bridge, "JSBridge");
            webView.SetVerticalScrollbarOverlay(true);
            webView.SetOnTouchListener(this);
            Script = Intent.GetStringExtra(ExtraScript);

            CommonWebViewClient client = null;
            // ExtraEnquete selects the EnqueteWebViewClient; otherwise the base client is told
            // whether the screen came from the information list or a notice detail.
            if (Intent.GetBooleanExtra(ExtraEnquete, false))
            {
                client = new EnqueteWebViewClient (this);
            }
            else
            {
                client = new CommonWebViewClient (this);
                client.isInformation = Intent.GetBooleanExtra(ExtraInformation, false);
                // The OR-assignment can only set the flag: a notice title turns it on, and nothing
                // here turns it off.
                client.isNoticeDetail |= !string.IsNullOrEmpty(Intent.GetStringExtra(NoticeTitle)); // おしらせ詳細からの遷移の場合フラグを立てる
            }
            client.LoadingMessage = GetString (Resource.String.loading_message);
            client.OnLoadFinished += OnLoadFinished;
            webView.SetWebViewClient (client);

            if (Intent.GetBooleanExtra(ExtraIsFromkiyaku, false))
            {
                // The path is appended by plain concatenation with no separator inserted, so
                // domain "a/" and path "b" give "a/b".
                url = Settings.GetStringConfiguration(this, "domain_tnote") + Intent.GetStringExtra(ExtraPath);
            }
            else
            {
                url = Intent.GetStringExtra(ExtraDomain) + Intent.GetStringExtra(ExtraPath);
            }
            webView.LoadUrl (url);
            // The column title is stored after the load starts and is read only in OnLoadFinished.
            if (Intent.GetBooleanExtra(Column, false))
            {
                this.columnTitle = Intent.GetStringExtra(ColumnTitle);
            }
            // Only screens opened with the knowledge flag show the bottom banner.
            if (Intent.GetBooleanExtra(ExtraCallingActivityIsBaseKnowledge, false))
            {
                BannerView bannerView = FindViewById<BannerView>(Resource.Id.banner_view);
                bannerView.Visibility = ViewStates.Visible;
                bannerView.Load(AdParam.Position.knowledge_bottom);
            } 
        }
           
        /// <summary>
        /// Destroy時
        /// </summary>
        protected override void OnDestroy()
        {
            // The clients are detached and the WebView destroyed before base.OnDestroy so no late
            // callback reaches the finishing activity.
            webView.StopLoading ();
            webView.SetWebViewClient (null);
            webView.SetWebChromeClient (null);
            webView.Destroy ();

            base.OnDestroy ();
        }

        /// <summary>
        /// オプションメニューアイテム押下時の動作
        /// </summary>
        /// <returns>The options item selected.</returns>
        /// <param name="item">Item.</param>
        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId) {

                // コラム詳細 X押下処理
            case Android.Resource.Id.Home: {
                    // Close clicks are logged with the current title as category and the title
                    // plus a closing suffix as label, except on the license and product-search
                    // screens.
                    if (ActionBar.Title != "利用ライブラリのライセンス" && ActionBar.Title != "商品検索")
                    {
                        string titleName = ActionBar.Title;
                        string Lab1 = titleName + "_閉じる";
                        GATrackEvent(titleName, "クリック", Lab1, 1);
                    }
                    this.Finish ();
                    return true;
                }

            default:
                return base.OnOptionsItemSelected (item);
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
            // On the error page, a finger lift reloads the url built in OnCreate and consumes the
            // touch; other touches return false.
            if (webView.Url == GetString(Resource.String.error_page) && e.Action == MotionEventActions.Up)
            {
                webView.LoadUrl(url);
                return true;
            }
            return false;
        }

        /// <summary>
        /// loading完了画面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnLoadFinished(Object sender, ErrorEventArgs e)
        {
            WebView view = sender as WebView;
            // A failed load is stopped and replaced by the error page, which OnTouch then treats
            // as a retry target.
            if (e.IsErrorOccurred)
            {
                view.StopLoading();
                view.LoadUrl(GetString(Resource.String.error_page));
            }
            else
            {
                if (view != null)
                {
                   
                    // Title priority from lowest to highest is the page's own title, then the
                    // information, ExtraEnquete or Column override, whichever flag matches first,
                    // then NoticeTitle, then ValnevikFAQTitle.
                    String title = view.Title;
                    if (Intent.GetBooleanExtra(ExtraInformation, false))
                    {
                        title = GetString(Resource.String.information_list_title);
                    }
                    else if (Intent.GetBooleanExtra(ExtraEnquete, false))
                    {
                        title = "アンケート";
                    }
                    else if (Intent.GetBooleanExtra(Column, false))
                    {
                        title = this.columnTitle;
                    }
                    
                    if (string.IsNullOrEmpty(Intent.GetStringExtra(NoticeTitle)))
                    {
                        ActionBar.Title = title;
                    }
                    else ActionBar.Title = Intent.GetStringExtra(NoticeTitle);

                    if (!string.IsNullOrEmpty(Intent.GetStringExtra(ValnevikFAQTitle))) ActionBar.Title = Intent.GetStringExtra(ValnevikFAQTitle);

                    String titleName = ActionBar.Title;
                    // The screen view is reported under the final title, skipping the license and
                    // product-search screens and a null title.
                    if (titleName != "利用ライブラリのライセンス" && titleName != "商品検索" && titleName != null)
                    {
                        GAManager.GetInstance(this).TrackingView(titleName, Class.SimpleName);
                    }
                }
            }
            // Runs on success and on error alike, so on error Script is loaded right after the
            // error-page load is requested.
            if (Script != null && view != null)
            {
                view.LoadUrl(Script);
            }
        }
        #endregion
    }
}
