/*
 * Provides the screens that start account sign-up or login. In LunaIDRegisterActivity both buttons
 * log an analytics event and call LoginButtonClicked. Without a network it shows an error dialog;
 * otherwise it picks a URL, records the init flow type, resets the merge-complete flag, clears
 * cookies and opens LoginWebViewActivity with that URL. Back and Home share one path that logs an
 * event, relaunches screens named by intent extras and finishes. LunaIDRegisterInLunaAppActivity
 * shows an HTML notice. Its button asks a content provider whether to continue in the in-app login
 * screen; otherwise it launches another app's component and falls back to the first-period setup
 * screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
    [Activity(Name = "bbt.Droid.LunaIDRegisterActivity",
        Label = "@string/lunaid_register_title",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class LunaIDRegisterActivity : BaseActivity
    {
        /// <summary>
        /// Boolean intent extras read by this activity. The appeal-dialog key makes back relaunch
        /// SettingActivity, and the menstruation-end key makes it relaunch RecordActivity. The
        /// medico key picks the analytics label, and RegisteFromFirstFlow stops LoginButtonClicked
        /// from recording the Setting flow type.
        /// </summary>
        public const string RegisterFromLunaIdAppealDialogKey = "RegisterFromLunaIdAppealDialogKey";
        public const string RegisteFromFirstFlow = "RegisteFromFirstFlow";
        public const string RegisterFromMedicoDialogKey = "RegisterFromMedicoDialogKey";
        public const string RegisterFromMenstruationEndInputAlert = "RegisterFromMenstruationEndInputAlert";

        /// <summary>
        /// Id for the login error dialog; its OK handler removes it, so each ShowDialog builds a
        /// fresh instance.
        /// </summary>
        protected const int ValneVikLoginErrorId = 10002;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_lunaid_register);

            this.ActionBar.SetDisplayHomeAsUpEnabled(false);
            this.ActionBar.SetDisplayShowHomeEnabled(true);
            this.ActionBar.SetDisplayUseLogoEnabled(true);
            this.ActionBar.SetHomeButtonEnabled(true);
            this.ActionBar.SetLogo(Resource.Drawable.Header_Logo_SingleScreen);

            var registerButton = this.FindViewById<Button>(Resource.Id.login_lunaid_button);
            Button loginButton = this.FindViewById<Button>(Resource.Id.login_button);
            registerButton.Click += (a, b) => {
                GATrackEvent("設定", "クリック", "設定_ルナルナID作成", 1);
                this.LoginButtonClicked(this.FindViewById<Button>(Resource.Id.login_lunaid_button), null, true);
            };
            loginButton.Click += (a, b) => {
                GATrackEvent("設定", "クリック", "設定_ルナルナID作成", 1);
                this.LoginButtonClicked(this.FindViewById<Button>(Resource.Id.login_button), null, true);
            };
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Both relaunch extras are checked independently, so when both are true two
                // screens are started, RecordActivity last, before this one finishes.
                bool isFromLunaIdDialog = this.Intent.GetBooleanExtra(RegisterFromLunaIdAppealDialogKey, false);
                if(this.Intent.GetBooleanExtra(RegisterFromMedicoDialogKey, false))
                {
                    GATrackEvent("前の画面へ戻る", "クリック", "病院受診内_ルナルナID作成ポップアップ", 1);
                }
                else
                {
                    GATrackEvent("前の画面へ戻る", "クリック", "設定", 1);
                }

                if (isFromLunaIdDialog)
                {
                    Intent intent = new Intent(this, typeof(SettingActivity));
                    this.StartActivity(intent);
                }

                if (this.Intent.GetBooleanExtra(RegisterFromMenstruationEndInputAlert, false))
                {
                    Intent intent = new Intent(this, typeof(RecordActivity));
                    this.StartActivity(intent);
                }

                this.Finish();
            }
            // Any other menu item is also reported as handled, without action.
            return true;
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Back repeats the Home logic, so both exits relaunch the same screens; other keys
            // fall through to the base handling.
            if (keyCode == Keycode.Back)
            {
                bool isFromLunaIdDialog = this.Intent.GetBooleanExtra(RegisterFromLunaIdAppealDialogKey, false);
                if(this.Intent.GetBooleanExtra(RegisterFromMedicoDialogKey, false))
                {
                    GATrackEvent("前の画面へ戻る", "クリック", "病院受診内_ルナルナID作成ポップアップ", 1);
                }
                else
                {
                    GATrackEvent("前の画面へ戻る", "クリック", "設定", 1);
                }

                if (isFromLunaIdDialog)
                {
                    Intent intent = new Intent(this, typeof(SettingActivity));
                    this.StartActivity(intent);
                }

                if (this.Intent.GetBooleanExtra(RegisterFromMenstruationEndInputAlert, false))
                {
                    Intent intent = new Intent(this, typeof(RecordActivity));
                    this.StartActivity(intent);
                }

                this.Finish();
                return false;
            }
            return base.OnKeyDown(keyCode, e);
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            Dialog dialog;

            if (id == ValneVikLoginErrorId)
            {
                // Title and text come from the result handler with no arguments, so the args
                // bundle is not read for this dialog.
                CustomDialog customDialog = new CustomDialog(this)
                {
                    Title = BBTCore.ValneVikResultHandler.GetDialogTitleForLogin(),
                    Text = BBTCore.ValneVikResultHandler.GetDialogMessageForLogin(),
                    PositiveText = GetString(Resource.String.ok),
                };

                customDialog.ClickPositive += (a, b) => this.RemoveDialog(ValneVikLoginErrorId);
                dialog = customDialog;
            }
            else
            {
                dialog = base.OnCreateDialog(id, args);
            }

            return dialog;
        }

        /// <summary>
        /// isRegist true selects the sign-up URL and false the authenticate URL. Both are built
        /// from the AuthorizationProvider_ClientId configuration value; sender and args are not
        /// read.
        /// </summary>
        private void LoginButtonClicked(object sender, EventArgs args, bool isRegist)
        {
            if (!NetworkInfoManager.IsValidNetworkStatus(this.ApplicationContext))
            {
                ShowDialog(ValneVikLoginErrorId);
                return;
            }

            var url = String.Empty;
            if (!isRegist)
            {
                url = BBTCore.Const.GetAuthenticateUrl(Settings.GetStringConfiguration(this.ApplicationContext, "AuthorizationProvider_ClientId"));
            }
            else
            {
                url = BBTCore.Const.GetLunaIdSignUpUrl(Settings.GetStringConfiguration(this.ApplicationContext, "AuthorizationProvider_ClientId"));
            }

            // A sign-up reached from the first-run flow keeps its stored flow type; every other
            // entry records Setting before the web login.
            if (!Intent.GetBooleanExtra(RegisteFromFirstFlow, false))
            {
                SharedPreferencesManager.SaveValneVikInitFlowType(this, ValneVikInitFlowType.Setting);
            }
            // The merge-complete flag is set to false on every attempt, whichever URL branch ran.
            SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(this, false);

            LoginHelper.ClearCookies(this);
            var intent = new Intent(this, typeof(LoginWebViewActivity));

            // The URL travels under LunaIdManagerActivity.ExtraPathKey, and FromWhere is passed as
            // the enum's int value.
            intent.PutExtra(LunaIdManagerActivity.ExtraPathKey, url);
            intent.PutExtra("FromWhere", (int)LoginWebViewActivity.FromWhereType.SettingRegister);
            this.StartActivity(intent);
        }
    }

	[Activity(Label = "LunaIDRegisterInLunaAppActivity", Theme = "@style/NoActionBarStyle")]
    public class LunaIDRegisterInLunaAppActivity : BaseActivity
    {
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.activity_lunaid_register_in_luna_app);
			var registerDescriptionTextView = FindViewById(Resource.Id.register_notice_description) as TextView;
			var registerDescriptionMessage = GetString(Resource.String.lunaid_register_first_check_message);
			// Html.FromHtml with flags exists from API 24. Older devices use the one-argument
			// form, and ModeLegacy keeps the same rendering on newer ones.
			if ((int)Android.OS.Build.VERSION.SdkInt < 24)
			{
				registerDescriptionTextView.SetText(Android.Text.Html.FromHtml(registerDescriptionMessage), TextView.BufferType.Normal);
			}
			else{
				registerDescriptionTextView.SetText(Android.Text.Html.FromHtml(registerDescriptionMessage, Android.Text.FromHtmlOptions.ModeLegacy), TextView.BufferType.Normal);
			}

			var registerButton = FindViewById(Resource.Id.register_button) as Button;
			registerButton.Click += (sender, e)=> {
				GAManager.GetInstance(this).TrackEvent("初回フロー", "クリック", "ID作成にすすむ", 1);
				var uriString = Settings.GetStringConfiguration(this, "lunaapp_content_uri");
				// A null cursor, returned when no provider answers the configured URI, skips
				// straight to launching the other app.
				var cursor = ContentResolver.Query(Android.Net.Uri.Parse(uriString), null, null, null, null);
				if (cursor != null)
				{
					using (cursor)
					{
						// The first column of the first row holds 1 when the request came from the
						// companion app; an empty cursor counts as 0.
						var isFromLunaApp = cursor.MoveToFirst() ? cursor.GetInt(0) : 0;
						if (isFromLunaApp == 1)
						{
							StartActivity(new Intent(this, typeof(LunaIDLoginInLunaAppActivity)));
							return;
						}
					}
				}

				// Any exception while starting the explicit component, such as when it cannot be
				// resolved, falls back to SelectFirstMenstruationActivity.
				try
				{
					var intent = new Intent();
					intent.SetComponent(new ComponentName(Settings.GetStringConfiguration(this, "lunaluna_lite_package_name"), "jp.co.lorriria.android.lunalunalite.presentation.activity.BBTAppPublicLunaIdActivity"));
					StartActivityForResult(intent, BBTAppPublicLunaIdActivityRequestCode);
				}
				catch
				{
					StartActivity(new Intent(this, typeof(SelectFirstMenstruationActivity)));
				}
			};
		}
	}
}
