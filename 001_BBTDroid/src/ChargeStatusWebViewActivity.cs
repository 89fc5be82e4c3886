/*
 * Shows the coupon list page in a WebView while the stored charge status is refreshed in the
 * background. OnCreate sets up the action bar and the WebView, then starts a Task that fetches the
 * charge status and stores its state and the check time; the page load does not wait for that
 * Task. LoadCouponPage sends the platform and service headers, plus the client token when one is
 * stored. A load error swaps in the error page, and a tap on that page calls LoadCouponPage again.
 * OnDestroy stops and releases the WebView.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// クーポン確認。課金状態を取得して保存し（GA用）、クーポンページをクライアントトークン付きで表示する。
    /// </summary>
    [Activity(Name = "bbt.droid.ChargeStatusWebViewActivity", Label = "@string/valnevik_category_coupon_list", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class ChargeStatusWebViewActivity : BaseActivity, View.IOnTouchListener
    {
        /// <summary>
        /// Set in OnCreate; OnTouch and OnDestroy expect it to be there.
        /// </summary>
        WebView webView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.base_webview);

            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.logo);

            webView = FindViewById<WebView>(Resource.Id.web_view);
            webView.Settings.JavaScriptEnabled = true;
            webView.SetVerticalScrollbarOverlay(true);
            // Lets a tap on the error page retry the load (see OnTouch).
            webView.SetOnTouchListener(this);
            var client = new CommonWebViewClient(this);
            client.LoadingMessage = GetString(Resource.String.loading_message);
            // The client reports load errors here, and the handler shows the error page.
            client.OnLoadFinished += OnLoadFinished;
            webView.SetWebViewClient(client);

            // Read on the UI thread and captured, so the background Task only uses these locals;
            // it holds the application context, not the activity.
            string clientToken = SharedPreferencesManager.GetClientToken(ApplicationContext);
            var context = ApplicationContext;
            Task.Run(() =>
            {
                ChargeStatusJson status = new ChargeStatusFacade().GetChargeStatus(clientToken, Const.PlatformKind_Android);
                // 取得できなかった場合は前回の値を残す
                if (status != null)
                {
                    SharedPreferencesManager.SetLunaChargeStatus(context, status.State);
                    SharedPreferencesManager.SetLunaChargeStatusLastCheckedDate(context, DateUtils.StringFromDate(DateTime.Now));
                }
            });

            LoadCouponPage();
        }

        void LoadCouponPage()
        {
            var headers = new Dictionary<string, string>();
            headers.Add(Const.PlatformKind, Const.PlatformKind_Android);
            headers.Add(Const.NoticeServiceCode, Const.ServiceCode_TaionNote);
            string clientToken = SharedPreferencesManager.GetClientToken(ApplicationContext);
            // With no stored token the page is requested without the ClientToken header.
            if (clientToken != null)
            {
                headers.Add(Const.ClientToken, clientToken);
            }
            // The page address comes from the "coupon_list_url" configuration entry.
            webView.LoadUrl(Settings.GetStringConfiguration(this, "coupon_list_url"), headers);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Only the end of a tap (Up) on the error page retries. The page is rebuilt with its
            // headers rather than by going back, and any other touch returns false so the WebView
            // handles it.
            if (webView.Url == GetString(Resource.String.error_page) && e.Action == MotionEventActions.Up)
            {
                LoadCouponPage();
                return true;
            }
            return false;
        }

        public void OnLoadFinished(object sender, ErrorEventArgs e)
        {
            if (e.IsErrorOccurred)
            {
                var view = sender as WebView;
                view.StopLoading();
                view.LoadUrl(GetString(Resource.String.error_page));
            }
        }

        protected override void OnDestroy()
        {
            // Loading is stopped and the client detached before Destroy, so OnLoadFinished is no
            // longer called for this closing screen.
            webView.StopLoading();
            webView.SetWebViewClient(null);
            webView.Destroy();
            base.OnDestroy();
        }
    }
}
