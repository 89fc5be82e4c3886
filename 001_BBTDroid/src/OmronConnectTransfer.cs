using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using BBTCore;
using JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper;

namespace BBT.Droid
{
	/// <summary>
	/// A transfer through the OMRON connect app for the screen it starts from: the user is sent there
	/// and comes back through the screen's return scheme. On success the transferred temperatures
	/// are read from OMRON connect and recorded.
	/// </summary>
	public class OmronConnectTransfer
	{
		private readonly BaseActivity activity;
		private readonly string returnUrl;
		private readonly string successTitle;
		private readonly Action onRecorded;

		/// <summary>
		/// onRecorded, if any, runs when the message of a finished transfer is closed.
		/// </summary>
		public OmronConnectTransfer (BaseActivity activity, string returnSchema, string returnHost, string successTitle, Action onRecorded)
		{
			this.activity = activity;
			returnUrl = returnSchema + "://" + returnHost;
			this.successTitle = successTitle;
			this.onRecorded = onRecorded;
		}

		/// <summary>
		/// Without OMRON connect on the phone the user is sent to its store page instead, and false
		/// tells that no transfer took over.
		/// </summary>
		public bool Open ()
		{
			if (activity.PackageManager.GetLaunchIntentForPackage (Const.OmronConnectPackageName) == null)
			{
				activity.StartActivity (new Intent (Intent.ActionView, Android.Net.Uri.Parse (Const.OmronConnectGooglePlayDownloadPath)));
				return false;
			}
			activity.StartActivity (new Intent (Intent.ActionView, Android.Net.Uri.Parse (Const.OmronConnectTransferAllStr + returnUrl)));
			return true;
		}

		/// <summary>
		/// No uri means the screen was not started by the callback. A positive code means the user
		/// came back without a transfer, which leaves the screen as it is; a negative one is an
		/// error shown by its title and message.
		/// </summary>
		public void ReceiveCallback (Android.Net.Uri uri)
		{
			if (uri == null)
			{
				return;
			}
			var code = OmronThermometerResult.GetOmronCallbackUrlCode (uri);
			if (code == OmronThermometerResult.CODE_0)
			{
				SharedPreferencesManager.SaveTemperatureInputType (activity, TemperatureInputType.OMRON);
				RecordTemperatures ();
			}
			else if (code < 0)
			{
				ShowError (code);
			}
		}

		private void ShowError (int code)
		{
			GAManager.GetInstance (activity).TrackEvent ("設定", "通信", OmronThermometerResult.GetOmronConnectErrorGa (code));
			ShowMessage (OmronThermometerResult.GetOmronConnectErrorTitle (code), OmronThermometerResult.GetOmronConnectErrorMessage (code), false);
		}

		/// <summary>
		/// Reads the temperatures measured since the last thermometer sync and records the latest one
		/// of each day. A negative count is OMRON connect's error code.
		/// </summary>
		private void RecordTemperatures ()
		{
			var loadingView = new LoadingView (activity);
			loadingView.Show ();
			var lastSyncDate = SharedPreferencesManager.GetLastThermoSyncDate (activity);
			Task.Run (() =>
			{
				var from = DateUtils.GetTimeMilisecondsFrom1970 (lastSyncDate);
				var to = DateUtils.GetTimeMilisecondsFrom1970 (DateTime.Now);
				var api = new WrapperApi (activity, Const.OmronConnectCooperationId, activity.PackageName);
				var count = api.GetVitalDataCount (null, Const.OmronConnectThermometerDataIndex_Forcast_And_Real, from, to);
				if (count < 0)
				{
					return Tuple.Create (count, new List<Temperature> (), ValneVikExecuteResult.Success);
				}
				var vitalData = api.GetVitalData (null, Const.OmronConnectThermometerDataIndex_Forcast_And_Real, from, to, 0, 0, count, false, 0, null) ?? new List<VitalData> ();
				var temperatures = vitalData
					.Select (v => new { Time = DateTimeOffset.FromUnixTimeMilliseconds (v.MeasurementDate).LocalDateTime, Value = ParseUtils.DecimalParse (v.DataValue) })
					.GroupBy (v => v.Time.Date)
					.Select (g => g.OrderBy (v => v.Time).Last ())
					.Select (v => new Temperature
					{
						Day = v.Time.Date,
						BasalBodyTemperature = v.Value,
						InputType = System.Convert.ToInt32 (LocalBbtInputType.Device),
						ModelInfo = Const.OmronModelInfo,
						CreatedAt = DateTime.Now,
						UpdatedAt = DateTime.Now
					})
					.ToList ();
				temperatures = new TemperatureLogic ().SelectValidTemperatures (temperatures, lastSyncDate);
				var result = temperatures.Count == 0 ? ValneVikExecuteResult.Success : ThermoTemperatureListActivity.SaveTemperatures (activity.ApplicationContext, temperatures);
				return Tuple.Create (count, temperatures, result);
			}).ContinueWith (task => activity.RunOnUiThread (() => loadingView.Dismiss (() =>
			{
				var count = task.Result.Item1;
				var temperatures = task.Result.Item2;
				var result = task.Result.Item3;
				if (count < 0)
				{
					ShowError (count);
				}
				else if (!ValneVikResultHandler.IsSuccess (result))
				{
					ShowMessage (ValneVikResultHandler.GetDialogTitleForSyncData (result), ValneVikResultHandler.GetDialogMessageForSyncData (result), false);
				}
				else
				{
					if (temperatures.Count > 0)
					{
						SharedPreferencesManager.SaveLastThermoSyncDate (activity.ApplicationContext, DateTime.Today);
						activity.BbtApplication.LastEditRecordDate.Date = temperatures.Max (t => t.Day);
					}
					ShowMessage (successTitle, activity.GetString (Resource.String.omron_setting_success_message, temperatures.Count), true);
				}
			})));
		}

		private void ShowMessage (string title, string message, bool isFinished)
		{
			var dialog = new CustomDialog (activity);
			dialog.Title = title;
			dialog.Text = message;
			dialog.PositiveText = activity.GetString (Resource.String.common_close);
			dialog.ClickPositive += (sender, e) =>
			{
				dialog.Dismiss ();
				if (isFinished)
				{
					onRecorded?.Invoke ();
				}
			};
			dialog.Show ();
		}
	}
}
