using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BBTCore;
using JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper;

namespace BBT.Droid
{
	/// <summary>
	/// Sets up an Omron thermometer through the OMRON connect app: the user is sent there to register
	/// the thermometer and transfer, and comes back through the setting return scheme. On success
	/// the transferred temperatures are read from OMRON connect and recorded.
	/// </summary>
	[Activity (Label = "@string/omron_setting_help_title", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/CustomActivityTheme", LaunchMode = LaunchMode.SingleTask)]
	[IntentFilter (new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = Const.OmronConnectReturnActivity_Setting_Schema, DataHost = Const.OmronConnectReturnActivity_Setting_Host)]
	public class OmronThermometerSettingHelpActivity : BaseActivity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.omron_thermometer_setting_help_activity);

			ActionBar.SetDisplayHomeAsUpEnabled (false);
			ActionBar.SetDisplayShowHomeEnabled (true);
			ActionBar.SetDisplayUseLogoEnabled (true);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetLogo (Resource.Drawable.Icon_Header);

			var startButton = FindViewById<Button> (Resource.Id.omron_setting_help_start);
			startButton.Click += (sender, e) => OpenOmronConnect ();

			// Started afresh by the callback when this screen was gone meanwhile.
			if (Intent.Data != null)
			{
				ReceiveCallback (Intent.Data);
			}
		}

		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
			if (intent.Data != null)
			{
				ReceiveCallback (intent.Data);
			}
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				Finish ();
			}
			return base.OnOptionsItemSelected (item);
		}

		/// <summary>
		/// Without OMRON connect on the phone the user is sent to its store page instead.
		/// </summary>
		private void OpenOmronConnect ()
		{
			if (PackageManager.GetLaunchIntentForPackage (Const.OmronConnectPackageName) == null)
			{
				StartActivity (new Intent (Intent.ActionView, Android.Net.Uri.Parse (Const.OmronConnectGooglePlayDownloadPath)));
				return;
			}
			var returnUrl = Const.OmronConnectReturnActivity_Setting_Schema + "://" + Const.OmronConnectReturnActivity_Setting_Host;
			StartActivity (new Intent (Intent.ActionView, Android.Net.Uri.Parse (Const.OmronConnectTransferAllStr + returnUrl)));
		}

		/// <summary>
		/// A positive code means the user came back without a transfer, which leaves the screen as it
		/// is; a negative one is an error shown by its title and message.
		/// </summary>
		private void ReceiveCallback (Android.Net.Uri uri)
		{
			var code = OmronThermometerResult.GetOmronCallbackUrlCode (uri);
			if (code == OmronThermometerResult.CODE_0)
			{
				SharedPreferencesManager.SaveTemperatureInputType (this, TemperatureInputType.OMRON);
				RecordTemperatures ();
			}
			else if (code < 0)
			{
				ShowError (code);
			}
		}

		private void ShowError (int code)
		{
			GAManager.GetInstance (this).TrackEvent ("設定", "通信", OmronThermometerResult.GetOmronConnectErrorGa (code));
			ShowMessage (OmronThermometerResult.GetOmronConnectErrorTitle (code), OmronThermometerResult.GetOmronConnectErrorMessage (code), false);
		}

		/// <summary>
		/// Reads the temperatures measured since the last thermometer sync and records the latest one
		/// of each day. A negative count is OMRON connect's error code.
		/// </summary>
		private void RecordTemperatures ()
		{
			var loadingView = new LoadingView (this);
			loadingView.Show ();
			var lastSyncDate = SharedPreferencesManager.GetLastThermoSyncDate (this);
			Task.Run (() =>
			{
				var from = DateUtils.GetTimeMilisecondsFrom1970 (lastSyncDate);
				var to = DateUtils.GetTimeMilisecondsFrom1970 (DateTime.Now);
				var api = new WrapperApi (this, Const.OmronConnectCooperationId, PackageName);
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
				var result = temperatures.Count == 0 ? ValneVikExecuteResult.Success : ThermoTemperatureListActivity.SaveTemperatures (ApplicationContext, temperatures);
				return Tuple.Create (count, temperatures, result);
			}).ContinueWith (task => RunOnUiThread (() => loadingView.Dismiss (() =>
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
						SharedPreferencesManager.SaveLastThermoSyncDate (ApplicationContext, DateTime.Today);
						BbtApplication.LastEditRecordDate.Date = temperatures.Max (t => t.Day);
					}
					ShowMessage (GetString (Resource.String.omron_setting_success_title), GetString (Resource.String.omron_setting_success_message, temperatures.Count), true);
				}
			})));
		}

		/// <summary>
		/// After a finished setting, closing the message returns to the recording-method settings.
		/// </summary>
		private void ShowMessage (string title, string message, bool isFinished)
		{
			var dialog = new CustomDialog (this);
			dialog.Title = title;
			dialog.Text = message;
			dialog.PositiveText = GetString (Resource.String.common_close);
			dialog.ClickPositive += (sender, e) =>
			{
				dialog.Dismiss ();
				if (isFinished)
				{
					var intent = new Intent (this, typeof (SettingThermoActivity));
					intent.SetFlags (ActivityFlags.ClearTop);
					StartActivity (intent);
					Finish ();
				}
			};
			dialog.Show ();
		}
	}
}
