/*
 * Runs a data repair for the menstruation merge flow in the background behind a spinner the user
 * cannot cancel, then handles the result on the UI thread. Success closes the screen, and the two
 * unauthorized results hand off to UnauthorizedDialogFragment. Any other result opens an alert
 * whose title and message come from ValneVikResultHandler, with a retry button only for network
 * and unknown errors.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using BBTCore;

namespace BBT.Droid
{
	/// <summary>
	/// 利用データ確認(生理日)のデータ修復画面
	/// </summary>
	[Activity(
		Label = "@string/valnevik_mergeflow_data_repair_title",
		ScreenOrientation = ScreenOrientation.Portrait,
		ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden,
		Theme = "@style/CustomActivityTheme"
	)]
	public class ValneVikMergeMenstruationDataRepairActivity : Activity
	{
		/// <summary>
		/// Managed dialog id shared by ExecuteDataRepair and OnCreateDialog.
		/// </summary>
		private const int RepairFailureDialogId = 100;
		ProgressDialog progressDialog;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.ValneVikMergeMenstruationDataRepairActivityLayout);
			// The spinner is shown before the repair starts and stays up through retries until
			// success or the failure dialog's OK.
			this.InitializeProgressDialog();
			this.ExecuteDataRepair();
		}

		private void ExecuteDataRepair()
		{
            ValneVikInfoDao dao = new ValneVikInfoDao(this.ApplicationContext);
			ValneVikFacade valneVikFacade = new ValneVikFacade(dao);

			// The repair and the network status check run on a worker thread, and the continuation
			// returns through RunOnUiThread because the dialogs and Finish must run on the UI
			// thread.
			Task<ValneVikExecuteResult>.Factory.StartNew(() =>
			{
				return valneVikFacade.ExecuteDataRepair(NetworkInfoManager.IsValidNetworkStatus(ApplicationContext));
			}).ContinueWith((response) =>
			{
				RunOnUiThread(() =>
					{
                        ValneVikExecuteResult result = response.Result;

                        if (ValneVikResultHandler.IsSuccess(result))
                        {
                            progressDialog.Dismiss();
                            this.Finish();
                            return;
                        }
						else if (result == ValneVikExecuteResult.UnauthorizedC003 ||
									result == ValneVikExecuteResult.UnauthorizedOther)
                        {
                            var dialog = new UnauthorizedDialogFragment();
                            dialog.Show(this, result == ValneVikExecuteResult.UnauthorizedC003, true, true);
                            return;
                        }
                        else
                        {
                            // Only NetworkError and UnknownError allow a retry; every other
                            // failure offers OK only.
                            bool isAbleToRetry = result == ValneVikExecuteResult.NetworkError ||
                                result == ValneVikExecuteResult.UnknownError;

                            // The result reaches OnCreateDialog as an int in a Bundle, under keys
                            // that must match the ones read there.
                            Bundle bundle = new Bundle();
                            bundle.PutBoolean("isAbleToRetry", isAbleToRetry);
                            bundle.PutInt("executeResult", (int)result);

                            ShowDialog(RepairFailureDialogId, bundle);
                        }
					});
			});
		}

		protected override Dialog OnCreateDialog(int id, Bundle args)
		{
			Dialog dialog;
			if (id == RepairFailureDialogId)
			{
				AlertDialog.Builder builder = new AlertDialog.Builder(this);

                int executeDbResult = args.GetInt("executeResult");
				ValneVikExecuteResult executeResult = (ValneVikExecuteResult) executeDbResult;
				builder.SetTitle(ValneVikResultHandler.GetDialogTitleForDataRepair(executeResult));
                var message = ValneVikResultHandler.GetDialogMessageForDataRepair(executeResult);
                builder.SetMessage(message);

                builder.SetCancelable(false);

                builder.SetPositiveButton(GetString(Resource.String.common_confirm_dialog_ok),
                    (EventHandler<DialogClickEventArgs>)((object s, DialogClickEventArgs e) =>
                    {
                        // RemoveDialog, not DismissDialog, drops the cached dialog so the next
                        // failure builds a new one with its own title, message and buttons from
                        // the new Bundle.
                        RemoveDialog(id);
                        progressDialog.Dismiss();
                        ///2019.09.26
                        ///選択画面のデータを更新するためにFinish
                        Finish();
                    }));

                // A missing key defaults to false, which gives no retry button.
                bool isAbleToRetry = args.GetBoolean("isAbleToRetry", false);
				if (isAbleToRetry)
				{
                    //リトライ
                    builder.SetNegativeButton(GetString(Resource.String.common_confirm_dialog_retry),
                        (EventHandler<DialogClickEventArgs>)((sender, e) =>
                    {
                        RemoveDialog(id);
                        // Retrying leaves the spinner showing and starts a fresh background run.
                        ExecuteDataRepair();
					}));
				}

				dialog = builder.Create();
			}
			else
			{
				dialog = base.OnCreateDialog(id, args);
			}
			return dialog;
		}

		private void InitializeProgressDialog()
		{
			this.progressDialog = new ProgressDialog(this);
			this.progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
			// Not cancelable, so the user cannot dismiss the spinner while the repair runs.
			this.progressDialog.SetCancelable(false);
			this.progressDialog.SetMessage(GetString(Resource.String.common_loading));
			this.progressDialog.Show();
		}

		private string GetValneVikMensListString()
		{
            return "";
        }
	}
}
