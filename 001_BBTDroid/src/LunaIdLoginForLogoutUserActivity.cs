/*
 * Asks a signed-out user to log in again. The login button runs LoginButtonClicked, which checks
 * the network, builds the authorize URL and opens LoginWebViewActivity as a ForceLogin launch. A
 * notice button is shown only while the user-auth-error logout flag is stored, and it leads to
 * NoticeForErrorActivity. Pressing back does nothing here.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// With SingleTop, a launch that arrives while this activity is already on top reuses the
    /// existing instance.
    /// </summary>
    [Activity(Name = "bbt.Droid.LunaIdLoginForLogoutUserActivity",
        Label = "LunaIdLoginForLogoutUserActivity",
        Theme = "@style/NoActionBarStyle",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class LunaIdLoginForLogoutUserActivity : BaseActivity
    {
        /// <summary>
        /// Dialog id for the offline error, local to this activity.
        /// </summary>
        protected const int ValneVikLoginErrorId = 10000;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.lunaid_force_login);

            // ルナルナIDにログインするボタン
            Button loginButtonWithLunaLogin = this.FindViewById<Button>(Resource.Id.force_login_with_luna_login);
            loginButtonWithLunaLogin.Click += (sender, args) =>
            {
                GATrackEvent("ログイン", "クリック","ルナルナLink再ログイン画面_ログイン",1);
                LoginButtonClicked(FindViewById<Button>(Resource.Id.force_login_with_luna_login), null);
            };

            // もう一度ルナルナLinkを再ログインができなさそうなときの注意ボタン
            Button noticeForReLoginErrorButton = FindViewById<Button>(Resource.Id.shows_the_notice_prompt_to_login);
            // Visibility is decided once, in OnCreate, from the stored flag.
            if (SharedPreferencesManager.GetUserAuthErrorLogoutFlag(this)) {
                
                noticeForReLoginErrorButton.Visibility = ViewStates.Visible;
            }
            else
            {
                noticeForReLoginErrorButton.Visibility = ViewStates.Gone;
            }
            // 設定画面に遷移して、設定することを促す
            noticeForReLoginErrorButton.Click += (sender, args) =>
            {
                Intent intent = new Intent(this, typeof(NoticeForErrorActivity));
                StartActivity(intent);
            };
        }


        /// <summary>
        /// The empty override keeps the back key from closing this screen.
        /// </summary>
        public override void OnBackPressed()
        {
            // Do Nothing
        }

        /// <summary>
        /// 親IDに対するログイン動作を行うボタンのクリックイベント処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void LoginButtonClicked(object sender, System.EventArgs args)
        {
            if (!NetworkInfoManager.IsValidNetworkStatus(this.ApplicationContext))
            {
                ShowDialog(ValneVikLoginErrorId);
                return;
            }

            String path = Const.GetAuthenticateUrl(Settings.GetStringConfiguration(this.ApplicationContext, "AuthorizationProvider_ClientId"));
            if (sender.Equals(FindViewById<Button>(Resource.Id.force_login_with_luna_login)))
            {
                path += "&provider_type=5";
            }

            // Unlike LunaIDLoginActivity, the stored init flow type is left unchanged; only the
            // merge flag and the cookies are reset.
            SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(this, false);

            LoginHelper.ClearCookies(this);
            Intent intent = new Intent(this, typeof(LoginWebViewActivity));
            intent.PutExtra(LoginWebViewActivity.ExtraPathKey, path);
            // ForceLogin makes the WebView show the ログイン title and log the re-login screen view.
            intent.PutExtra(LoginWebViewActivity.FromWhere, (int)LoginWebViewActivity.FromWhereType.ForceLogin);
            StartActivity(intent);
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            // いったんCustomDialogで実装
            if (id == ValneVikLoginErrorId)
            {
                var dialog = new CustomDialog(this)
                {
                    Title = ValneVikResultHandler.GetDialogTitleForLogin(),
                    Text = ValneVikResultHandler.GetDialogMessageForLogin(),
                    PositiveText = GetString(Resource.String.confirm_cancel)
                };
                dialog.ClickPositive += (a, b) => { this.RemoveDialog(ValneVikLoginErrorId); };

                return dialog;
            }
            else
            {
                return base.OnCreateDialog(id, args);
            }
        }
    }
}
