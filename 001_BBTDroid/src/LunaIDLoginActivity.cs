/*
 * Shows the sign-in screen that leads into the web login flow. OnCreate tints part of the
 * description text and wires two buttons: login goes to LoginButtonClicked, and FAQ opens a
 * configured URL in a web view. LoginButtonClicked checks the network and builds the authorize
 * URL. It then resets stored flow flags and cookies, and opens LoginWebViewActivity as a
 * SettingLogin launch. The home button and the back key run the same branches on the boolean
 * extras, which decide where the user returns and what is logged.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using BBTCore;
using Android.Text;
using Android.Text.Style;
using Android.Graphics;

namespace BBT.Droid
{
    [Activity(Name = "bbt.Droid.LunaIDLoginActivity", 
        Label = "@string/lunaid_login_title", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        ConfigurationChanges = (Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation),
        Theme = "@style/CustomActivityTheme")]
    public class LunaIDLoginActivity : BaseActivity
    {
        /// <summary>
        /// Dialog id for the offline error, used only within this activity.
        /// </summary>
        protected const int ValneVikLoginErrorId = 10002;
        /// <summary>
        /// These boolean extra keys are checked in the order declared here; the first one that is
        /// set wins.
        /// </summary>
        public const string LoginFromLunaIdAppealDialogKey = "LoginFromLunaIdAppealDialogKey";
        public const string LoginFromFirstFlow = "LoginFromFirstFlow";
        public const string LoginFromMenstruationEndInputAlert = "LoginFromMenstruationEndInputAlert";


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.lunaid_login);

            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.ic_header_web_ic);

            /*
             lunaid_login.xmlのTextViewに強調したい文字列を
             色付けするための処理
             */
            TextView textView = ((TextView)this.FindViewById(Resource.Id.login_desc));

            SpannableString text = new SpannableString(textView.Text);

            // Colors the characters from index 35 up to, but not including, index 46 of the
            // layout's text. With exclusive edges, the span does not grow when text is inserted at
            // either end.
            text.SetSpan(new ForegroundColorSpan(Color.ParseColor("#fe869f")), 35, 46, SpanTypes.ExclusiveExclusive);

            textView.TextFormatted = text;

            Button login = FindViewById<Button>(Resource.Id.login_with_luna_login);
            Button faq = FindViewById<Button>(Resource.Id.click_here);

            login.Click += (sender, args) =>
            {
                GATrackEvent("ログイン", "クリック", "ルナルナIDログイン", 1);
                // The button itself is passed as the sender, so LoginButtonClicked can match it
                // and append the provider_type parameter.
                LoginButtonClicked(FindViewById<Button>(Resource.Id.login_with_luna_login), null, false);
            };

            faq.Click += (sender, args) => 
            {
                GATrackEvent("ログイン", "クリック", "ルナルナIDのよくある質問", 1);

				string faqUrl = Settings.GetStringConfiguration(this.ApplicationContext, "valneVik_about_faq_url");

                // The FAQ page opens in InquiryFormWebViewActivity, which receives the path and
                // title extras.
                Intent intent = new Intent(this, typeof(InquiryFormWebViewActivity));
                intent.PutExtra("path", faqUrl);
                intent.PutExtra("title", "よくある質問");
                StartActivity(intent);
            };
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // From the appeal dialog the user returns to SettingActivity; from the first flow
                // it only logs; from the end-input alert it returns to RecordActivity; any other
                // launch logs the popup return. Every path then finishes this activity.
                if (Intent.GetBooleanExtra(LoginFromLunaIdAppealDialogKey, false))
                {
                    GATrackEvent("ログイン", "クリック", "設定に戻る", 1);

                    Intent intent = new Intent(this, typeof(SettingActivity));
                    StartActivity(intent);
                }
                else if (Intent.GetBooleanExtra(LoginFromFirstFlow, false))
                {
                    GATrackEvent("ログイン", "クリック", "初回生理日入力（１回目）に戻る", 1);
                }
                else if (Intent.GetBooleanExtra(LoginFromMenstruationEndInputAlert, false))
                {
                    Intent intent = new Intent(this, typeof(RecordActivity));
                    StartActivity(intent);
                }
                else
                {
                    GATrackEvent("ログイン", "クリック", "病院受診内_ルナルナID作成ポップアップに戻る", 1);
                }

                Finish();
            }

            return true;
        }


		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			// Mirrors the home-button branches, but returns false after finishing instead of
			// passing the key on.
			if (keyCode == Keycode.Back) {
                if (Intent.GetBooleanExtra(LoginFromLunaIdAppealDialogKey, false))
                {
                    GATrackEvent("ログイン", "クリック", "設定に戻る", 1);

                    Intent intent = new Intent(this, typeof(SettingActivity));
                    StartActivity(intent);
                }
                else if (Intent.GetBooleanExtra(LoginFromFirstFlow, false))
                {
                    GATrackEvent("ログイン", "クリック", "初回生理日入力（１回目）に戻る", 1);
                }
                else if (Intent.GetBooleanExtra(LoginFromMenstruationEndInputAlert, false))
                {
                    Intent intent = new Intent(this, typeof(RecordActivity));
                    StartActivity(intent);
                }
                else
                {
                    GATrackEvent("ログイン", "クリック", "病院受診内_ルナルナID作成ポップアップに戻る", 1);
                }

                Finish();
                return false;
            }
			return base.OnKeyDown(keyCode, e);
		}

        /// <summary>
        /// 親IDに対するログイン動作を行うボタンのクリックイベント処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void LoginButtonClicked(object sender, System.EventArgs args, bool isRegist)
        {
            // When offline, shows the error dialog and stops before any stored state changes.
            if (!NetworkInfoManager.IsValidNetworkStatus(this.ApplicationContext))
            {
                ShowDialog(ValneVikLoginErrorId);
                return;
            }

            string query;

            if (!isRegist)
            {
                query = Const.GetAuthenticateUrl(Settings.GetStringConfiguration(this.ApplicationContext, "AuthorizationProvider_ClientId"));

                // Example: a sender equal to the login button gets "&provider_type=5" appended to
                // the authorize URL; any other sender leaves the URL unchanged.
                if (sender.Equals(FindViewById<Button>(Resource.Id.login_with_luna_login)))
                {
                    query += "&provider_type=5";
                }
            }
            else
            {
                query = Const.GetLunaIdSignUpUrl(Settings.GetStringConfiguration(this.ApplicationContext, "AuthorizationProvider_ClientId"));
            }

            // Marks the init flow type as Setting, unless this screen was entered from the first
            // flow.
            if (!Intent.GetBooleanExtra(LoginFromFirstFlow, false))
            {
                SharedPreferencesManager.SaveValneVikInitFlowType(this, ValneVikInitFlowType.Setting);
            }

            // Clears the merge-complete flag and removes cookies so that the web login starts
            // fresh.
            SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(this, false);

            LoginHelper.ClearCookies(this);
            Intent intent = new Intent(this, typeof(LoginWebViewActivity));
            intent.PutExtra(LoginWebViewActivity.ExtraPathKey, query);
            // Launched as SettingLogin, so the WebView shows the ログイン title and logs the login
            // screen view.
            intent.PutExtra(LoginWebViewActivity.FromWhere, (int)LoginWebViewActivity.FromWhereType.SettingLogin);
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
                // The positive button removes the cached dialog, so the next ShowDialog builds a
                // new one.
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
