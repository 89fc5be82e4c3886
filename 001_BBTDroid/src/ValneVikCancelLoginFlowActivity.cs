/*
 * Confirms that the user abandons the login flow. The cancel button first runs a check through
 * ValneVikFacade with the current network state, off the UI thread. When that check reports the
 * authorization provider is not working properly, a dialog explains the result and nothing is
 * logged out. Otherwise DoLogoutFlow clears the token, uid, cookies and temporary database. It
 * then chooses the next screen from the stored init flow type, the initial boot flag and whether
 * SettingActivity or MedicoActivity is valid. The data-repair extra only decides whether an extra
 * message is visible.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BBTCore;


namespace BBT.Droid
{
    [Activity(Label = "@string/valnevik_cancel_login_flow_title", Theme = "@style/CustomActivityTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class ValneVikCancelLoginFlowActivity : BaseActivity
    {
        private const int DiableLogoutDialogId = 1000000;
        private string DialogArgsKey = "argskey";
        public ValneVikCancelLoginFlowActivity() { }
        /// <summary>
        /// Shared by MakeDataRepairIntent and OnCreate, so the extra written by one is the one read
        /// by the other.
        /// </summary>
        private static string dataRepairKey = "DataRepairKey";
        public static Intent MakeDataRepairIntent(Context context)
        {
            Intent intent = new Intent(context, typeof(ValneVikCancelLoginFlowActivity));
            intent.PutExtra(dataRepairKey, true);
            return intent;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.valnevik_cancel_login_confirm_layout);

            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.perio_menu_actionbar_logo);

            var cancelButton = FindViewById<Button>(Resource.Id.cancel_login_button);
            cancelButton.Click += LogoutButtonClicked;

            // The extra defaults to false, so intents built without MakeDataRepairIntent hide the
            // repair message.
            if (!Intent.GetBooleanExtra(dataRepairKey, false))
            {
                FindViewById<TextView>(Resource.Id.valnevik_cancel_data_repair_text_message).Visibility = ViewStates.Gone;
            }

        }
        /// <summary>
        /// With Conditional("DEBUG"), calls to this method are compiled out of non-DEBUG builds,
        /// along with the test button they would add.
        /// </summary>
        [Conditional("DEBUG")]
		void AddDebugButton()
		{
			var debugButton = new Button(this);
			debugButton.Text = "ルナIDの生理日表示(Test用)";
			debugButton.Click += OpenMockShowLinkData;
			FindViewById<LinearLayout>(Resource.Id.cancel_login_layout).AddView(debugButton);
		}

		void OpenMockShowLinkData(object sender, EventArgs e)
		{
			StartActivity(typeof(MockShowLinkDataActivity));
		}
		/// <summary>
		/// Every item is reported as handled, but only the home item finishes the screen.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var ret = true;
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                ret = true;
            }
            return ret;
        }

        private void LogoutButtonClicked(object sender, System.EventArgs e)
        {
            GATrackEvent("チュートリアル", "クリック", "チュートリアル_利用キャンセル_キャンセルしてアプリ開始", 1);
            BBTCore.ValneVikExecuteResult executeResult = BBTCore.ValneVikExecuteResult.Success;
            // executeResult is captured by the lambda and written through the out parameter.
            // ContinueWith starts only after the first task completes, so the continuation reads
            // the final value.
            Task<bool>.Factory.StartNew(() =>
            {
                var facade = new BBTCore.ValneVikFacade(new ValneVikInfoDao(ApplicationContext));
                return facade.AuthorizationProviderIsNotProperWorking(NetworkInfoManager.IsValidNetworkStatus(ApplicationContext), out executeResult);

            }).ContinueWith(result =>
            {
                // Result rethrows as AggregateException if the background check faulted.
                var ret = result.Result;

                // The continuation may run on a pool thread, so dialog and navigation work is sent
                // back to the UI thread.
                RunOnUiThread(() =>
                {
                    if (ret)
                    {

                        Bundle bundle = new Bundle();
                        bundle.PutInt(DialogArgsKey, (int)executeResult);
                        ShowDialog(DiableLogoutDialogId, bundle);
                    }
                    else
                    {
                        DoLogoutFlow();
                    }
                });
            });
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            Dialog ret = null;

            if (id == DiableLogoutDialogId)
            {
                var result = (BBTCore.ValneVikExecuteResult)args.GetInt(DialogArgsKey);
                var dialog = new CustomDialog(this)
                {
                    Title = ValneVikResultHandler.GetDialogTitleForLogout(result),
                    Text = ValneVikResultHandler.GetDialogMessageForLogout(result),
                    PositiveText = GetString(Resource.String.common_ok_text)
                };
                dialog.ClickPositive += (a, b) =>
                {
                    // DismissDialog keeps the dialog cached, so a later ShowDialog with this id
                    // reuses the instance built here and does not call OnCreateDialog again.
                    this.DismissDialog(DiableLogoutDialogId);
                };
                ret = dialog;
            }
            else
            {
                ret = base.OnCreateDialog(id, args);
            }
            return ret;
        }

        /// <summary>
        /// Steps run in this order: set the logout flag, switch one particular temperature input
        /// type to Manual, delete the token and uid, and keep an existing temporary uid or create
        /// one. It then clears the merge-complete flag, deletes the temporary master database file
        /// and clears cookies, all before navigating.
        /// </summary>
        private void DoLogoutFlow()
        {
            SharedPreferencesManager.SaveUserLogoutFlag(this, true);
            if (SharedPreferencesManager.GetTemperatureInputType(this) == TemperatureInputType.OMRON)
            {
                SharedPreferencesManager.SaveTemperatureInputType(this, TemperatureInputType.Manual);
            }
            SharedPreferencesManager.DeleteClientToken(this);
            SharedPreferencesManager.DeleteUid(this);
            if (SharedPreferencesManager.GetTemporaryUid(this) == null)
            {
                SharedPreferencesManager.SaveTemporaryUid(this, BBTCore.TemporaryUidCreateUtils.TemporaryUidCode());
            }
            SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(this, false);
            FileUtils.DeleteFile(BbtTempMasterDatabase.DatabaseFilePath);
            LoginHelper.ClearCookies(this);

            Intent intent = null;

            // The two "NewAndUpdat…" flow types route by initial boot state. Every other flow type
            // returns to whichever settings-type screen is still valid, or to the splash screen.
            if (SharedPreferencesManager.GetValneVikInitFlowType(this) == ValneVikInitFlowType.NewAndUpdatLogineUser ||
                SharedPreferencesManager.GetValneVikInitFlowType(this) == ValneVikInitFlowType.NewAndUpdatRegistereUser)
            {
                //ﾊﾞｲﾀﾙ設定がされていなければ
                if (SharedPreferencesManager.GetInitialBoot(this))
                {
                    // During initial boot the registration flow type goes straight to
                    // FirstFlowFinishActivity, and the login flow type goes to
                    // SelectFirstMenstruationActivity.
                    if (SharedPreferencesManager.GetValneVikInitFlowType(this) == ValneVikInitFlowType.NewAndUpdatRegistereUser)
                    {
                        //基礎体温のみアプリ登録でE2Eなら設定終わり
                        intent = new Intent(this, typeof(FirstFlowFinishActivity));
                    }
                    else
                    {
                        //ﾊﾞｲﾀﾙ設定をしていなければ設定を促す。してれば設定終わり
                        intent = new Intent(this, typeof(SelectFirstMenstruationActivity));
                    }
                }
                else
                {
                    //スプラッシュに戻る
                    intent = new Intent(this, typeof(SplashActivity));
                    intent.SetFlags(ActivityFlags.ClearTop);
                    // The extra asks the splash screen to move on to home, and ClearTop drops the
                    // screens stacked above it.
                    intent.PutExtra("moveFastToHomeWithoutStartup", true);
                }
            }
            else
            {
                // SettingActivity is checked before MedicoActivity, so when both report valid,
                // SettingActivity is the target.
                if (SettingActivity.IsValidActivity)
                {
                    intent = new Intent(this, typeof(SettingActivity));
                    intent.SetFlags(ActivityFlags.ClearTop);
                }
                else if (MedicoActivity.IsValidActivity)
                {
                    intent = new Intent(this, typeof(MedicoActivity));
                    intent.SetFlags(ActivityFlags.ClearTop);
                }
                else
                {
                    intent = new Intent(this, typeof(SplashActivity));
                    intent.SetFlags(ActivityFlags.ClearTop);
                    intent.PutExtra("moveFastToHomeWithoutStartup", true);
                }
            }

            StartActivity(intent);
            // The flow type is reset only after it has been read for routing. Resetting it earlier
            // would send every user down the else branch.
            SharedPreferencesManager.SaveValneVikInitFlowType(this, ValneVikInitFlowType.None);
            BBTCore.MergeFlowDataManager.Release();
        }
    }    
}
