/*
 * Lets a signed-in user log out. The logout button checks the network first. LogoutFromValneVik
 * then synchronizes data on a background task. Only a successful result updates the logout-related
 * preferences and runs ExecuteLogoutProcess, which logs out and opens the post-logout login
 * screen. Each failure, including a missing network, goes through ShowDialog with the result
 * packed as an int in a Bundle, and OnCreateDialog rebuilds the error dialog from that int. When
 * the activity is later restarted with the stored complete-logout flag set, it clears the flag and
 * finishes.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BBTCore;
using System.Threading.Tasks;

namespace BBT.Droid
{
    [Activity(Name = "bbt.Droid.LunaIDLogoutActivity",
        Label = "@string/lunaid_logout_title",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class LunaIDLogoutActivity : BaseActivity
    {
        /// <summary>
        /// Bundle key carrying a ValneVikExecuteResult as an int into OnCreateDialog.
        /// </summary>
        private const string ExecuteResultArgsKey = "resultInt";
        /// <summary>
        /// Managed-dialog id matched in OnCreateDialog. Each button handler calls RemoveDialog with
        /// it because Android caches a created managed dialog per id and would otherwise reuse the
        /// first dialog with its old result text.
        /// </summary>
        protected const int ValneVikSyncErrorId = 10000;
        protected const int ValneVikLogoutConfirmId = 10001;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_lunaid_logout);

            // Up navigation is off but the home button is enabled with a logo, so a tap on the
            // logo reaches OnOptionsItemSelected as Android.Resource.Id.Home.
            this.ActionBar.SetDisplayHomeAsUpEnabled(false);
            this.ActionBar.SetDisplayShowHomeEnabled(true);
            this.ActionBar.SetDisplayUseLogoEnabled(true);
            this.ActionBar.SetHomeButtonEnabled(true);
            this.ActionBar.SetLogo(Resource.Drawable.Header_Logo_SingleScreen);

            this.FindViewById<Button>(Resource.Id.lunaid_logout_button).Click += this.LogoutButtonClicked;
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            // The flag is cleared before Finish so it acts only once; a later restart with the
            // flag false leaves this screen open.
            if (SharedPreferencesManager.GetCompleteLogoutInApp(this.ApplicationContext))
            {
                SharedPreferencesManager.SaveCompleteLogoutInApp(this.ApplicationContext, false);
                Finish();
            }
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            Dialog dialog;
            if (id == ValneVikSyncErrorId)
            {
                // A missing key falls back to UnknownError, which IsCommunicationError treats as a
                // communication failure.
                var result = args.GetInt(ExecuteResultArgsKey, (int)ValneVikExecuteResult.UnknownError);
                dialog = this.MakeValneVikSyncErrorDialog(result);
            }
            else
            {
                dialog = base.OnCreateDialog(id, args);
            }

            return dialog;
        }

        private CustomDialog MakeValneVikSyncErrorDialog(int executeResultInt)
        {
            var executeResult = this.GetValneVikExecuteResultByInt(executeResultInt);
            CustomDialog dialog = new CustomDialog(this);
            dialog.Title = ValneVikResultHandler.GetDialogTitleForLogout(executeResult);
            dialog.Text = ValneVikResultHandler.GetDialogMessageForLogout(executeResult);
            // Communication errors (maintenance, unknown, network) get a single positive button
            // that only removes the dialog. Any other result gets a close button, plus a positive
            // button that removes the dialog and then runs ExecuteLogoutProcess.
            if (this.IsCommunicationError(executeResult))
            {
                dialog.PositiveText = GetString(Resource.String.action_retry);
                dialog.ClickPositive += (a, b) => RemoveDialog(ValneVikSyncErrorId);
            }
            else
            {
                dialog.NegativeText = GetString(Resource.String.close_error_dialog);
                dialog.ClickNegative += (a, b) => RemoveDialog(ValneVikSyncErrorId);
                dialog.PositiveText = GetString(Resource.String.action_retry);
                dialog.ClickPositive += (a, b) =>
                {
                    RemoveDialog(ValneVikSyncErrorId);
                    this.ExecuteLogoutProcess();
                };
            }

            return dialog;
        }

        private ValneVikExecuteResult GetValneVikExecuteResultByInt(int executeResultInt)
        {
            // Any int that names no enum member maps to UnknownError instead of becoming an
            // undefined enum value.
            if (Enum.IsDefined(typeof(ValneVikExecuteResult), executeResultInt))
            {
                return (ValneVikExecuteResult)executeResultInt;
            }
            else
            {
                return ValneVikExecuteResult.UnknownError;
            }
        }

        private bool IsCommunicationError(ValneVikExecuteResult executeResult)
        {
            return executeResult == ValneVikExecuteResult.ServerIsUnderMaintenance ||
                executeResult == ValneVikExecuteResult.UnknownError ||
                executeResult == ValneVikExecuteResult.NetworkError;
        }

        private void LogoutButtonClicked(object sender, EventArgs args)
        {
            GATrackEvent("設定", "クリック", "設定_ログアウト", 1);
            // Without a network the sync is skipped. The dialog gets NetworkError, a communication
            // error, so it shows only the dismissing button.
            if (!NetworkInfoManager.IsValidNetworkStatus(this.ApplicationContext))
            {
                Bundle args1 = new Bundle();
                args1.PutInt(ExecuteResultArgsKey, (int)ValneVikExecuteResult.NetworkError);
                ShowDialog(ValneVikSyncErrorId, args1);
                return;
            }
            else
            {
                this.LogoutFromValneVik();
            }
        }

        public void LogoutFromValneVik()
        {
            LoadingView progressDialog = null;
            progressDialog = new LoadingView(this);
            progressDialog.Show();

            // The synchronization runs on a thread-pool task so the loading view keeps animating.
            // The continuation hops back with RunOnUiThread before it touches views or dialogs.
            Task<ValneVikExecuteResult>.Factory.StartNew(() =>
            {
                return this.SynchronizeValneVikAndLocalMaster();
            }).ContinueWith(syncDataResult =>
            {
                this.RunOnUiThread(() =>
                {
                var executeResult = syncDataResult.Result;
                progressDialog.Dismiss(() =>
                {
                    SetIsSyncDialogShouldBeShowed();
                    // On success the logout flag is saved, and the temperature input type is reset
                    // to Manual when it is the checked device type, before ExecuteLogoutProcess
                    // starts the next screen.
                    if (ValneVikResultHandler.IsSuccess(executeResult))
                    {
                        SharedPreferencesManager.SaveUserLogoutFlag(this, true);
                        if (SharedPreferencesManager.GetTemperatureInputType(this) == TemperatureInputType.OMRON)
                        {
                            SharedPreferencesManager.SaveTemperatureInputType(this, TemperatureInputType.Manual);
                        }

                        this.ExecuteLogoutProcess();
                    }
                    else
                    {
                        this.RunOnUiThread(() =>
                        {
                            // The sync may end after the user has left the screen, so no dialog is
                            // shown for an activity that is already finishing.
                            if (!IsFinishing)
                            {
                                var args = new Bundle();
                                args.PutInt(ExecuteResultArgsKey, (int)executeResult);
                                ShowDialog(ValneVikSyncErrorId, args);
                            }
                        });
                    }
                });
                });
            });
        }

        private void ExecuteLogoutProcess()
        {
            // This activity is not finished here; it stays in the back stack, and OnRestart closes
            // it once the complete-logout flag is set.
            LoginHelper.Logout(this);

            var intent = new Intent(this, typeof(LunaIdLoginForLogoutUserActivity));
            StartActivity(intent);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every menu item is reported as handled; only Home does anything, and it finishes the
            // screen.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                this.Finish();
            }

            return true;
        }
    }
}
