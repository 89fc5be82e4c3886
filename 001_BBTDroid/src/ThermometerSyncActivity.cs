/*
 * Reads temperatures from the paired thermometer and routes the result to the record screens.
 * OnResume builds one HTThermometerManager set to the saved device id, starts a stopwatch and
 * starts the transfer; OnPause stops it. Manager events do their work through RunOnUiThread, and
 * _isFinishedSync lets only the first data or error event act. Data is filtered against the last
 * sync date. By count it then opens an empty record, a single record or a list.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Java.Lang;
using System;
using MelneLio;
using BBTCore;
using System.Threading.Tasks;
using Android.Content;
using System.Linq;
using System.Diagnostics;

namespace BBT.Droid
{
	[Activity (Exported = true, Label = "@string/record_title", ScreenOrientation=ScreenOrientation.Portrait, Theme = "@style/CustomActivityTheme", LaunchMode = LaunchMode.SingleTask)]
	public class ThermometerSyncActivity : BaseActivity
	{
		private IThermometer _manager;
		private Task _errorTask;
		/// <summary>
		/// Set by whichever of OnErrorOccurred and OnUpdateTemperatures runs first, and never
		/// reset, so every later event on this instance is ignored.
		/// </summary>
		private bool _isFinishedSync;
		private Stopwatch _stopwatch;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// Every input type takes the default branch, so the layout is the same for all of
			// them.
			switch (SharedPreferencesManager.GetTemperatureInputType (this))
			{
				default:
					SetContentView (Resource.Layout.thermometer_sync_activity); 
					break;
			}

			var cancelText = FindViewById<TextView>(Resource.Id.thermometer_sync_activity_cancel);
			cancelText.Click += (a, b) =>
			{
				if (!IsFinishing)
				{
					GAManager.GetInstance(this).TrackEvent("記録" , "クリック" , "記録_体温計データ転送_キャンセルする");
					Finish();
				}
			};

			var manualButton = FindViewById<Button>(Resource.Id.thermometer_sync_manual_button);
			manualButton.Click += (sender, e) =>
			{
				GAManager.GetInstance(this).TrackEvent("記録" , "クリック" , "記録_体温計データ転送_手動で入力する");
				// Transitions are turned off around the switch so that RecordActivity replaces
				// this screen without animation.
				OverridePendingTransition(0, 0);
				if (!IsFinishing)
				{
					StopSync();
					StartActivity(typeof(RecordActivity));
					Finish();
					OverridePendingTransition(0, 0);
				}
			};

			var settingButton = FindViewById<Button>(Resource.Id.thermometer_sync_setting_button);
			settingButton.Click += (sender, e) =>
			{
				GAManager.GetInstance(this).TrackEvent("記録" , "クリック" , "記録_体温計データ転送_記録方法を設定する");
				if (!IsFinishing)
				{
					StopSync();
					StartActivity(typeof(SettingThermoActivity));
					Finish();
				}
			};

			ActionBar.SetDisplayHomeAsUpEnabled(false);
			ActionBar.SetDisplayShowHomeEnabled(true);
			ActionBar.SetDisplayUseLogoEnabled(true);
			ActionBar.SetHomeButtonEnabled(true);
			ActionBar.SetLogo(Resource.Drawable.Icon_Header);
			// The progress animation stays hidden until the manager raises OnSyncStart.
			SetVisibleProgress (false);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy ();
			
			if (_manager != null)
			{
				_manager.OnErrorOccurred -= OnErrorOccurred;
				_manager.OnUpdateTemperatures -= OnUpdateTemperatures;
				_manager.OnSyncStart -= OnSyncStart;
			}
		}
		
		protected override void OnResume()
		{
			ignoreOnceDoProcess = true;
			// Both flags are set before base.OnResume so the base class sees them; the page view
			// is tracked by key below instead.
			this.trackingActivityAuto = false;
			base.OnResume ();
			if (IsFromBackground)
			{
				((BbtApplication) Application).ShouldDoBackgroundProcess = true;
				Finish ();
			}
			else
			{
				InitSync();
				GAManager.GetInstance(this).TrackPageViewByKey("thermo_sync_toshiba");
				Window.AddFlags (WindowManagerFlags.KeepScreenOn);
				// Timing starts just before Start, so the time reported on success covers the
				// transfer begun by this resume.
				_stopwatch = Stopwatch.StartNew ();
				_manager.Start ();
			}
		}
		
		protected override void OnPause()
		{
			base.OnPause ();
			if (_manager != null)
			{
				StopSync();
			}
			Window.ClearFlags (WindowManagerFlags.KeepScreenOn);
		}
		
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home) {
				Finish ();
			}
			return base.OnOptionsItemSelected (item);
		}
		
		private void OnErrorOccurred(object sender, ThermometerErrorEventArgs e)
		{
			if (_isFinishedSync)
			{
				return;
			}
			_isFinishedSync = true;
			if (_errorTask != null) return;
			// Task.Run only hands over to RunOnUiThread. The UI work stops the manager, hides the
			// progress, opens the error page, waits 100 ms and finishes.
			_errorTask = System.Threading.Tasks.Task.Run (() =>
					{
						RunOnUiThread (async ()=>
								{
									StopSync ();
									SetVisibleProgress (false);
									MoveErrorPage (e.ErrorType);
									await System.Threading.Tasks.Task.Delay (100);
									Finish ();
									_errorTask = null;
								});
					});
		}
		
		private void OnUpdateTemperatures(object sender, ThermometerDataEventArgs e)
		{
			if (_isFinishedSync)
			{
				return;
			}
			_isFinishedSync = true;
			RunOnUiThread(() =>
			{
				StopSync();

				_stopwatch.Stop ();
				var sp = "東芝";
				// Elapsed.Seconds is the seconds component (0 to 59) of the elapsed time, so 12.4
				// s is reported as 12秒.
				GAManager.GetInstance (this).TrackEvent ("記録" , "通信" , "記録_体温計データ転送_" + sp + _stopwatch.Elapsed.Seconds + "秒");

				var temperatureList = e.Temperatures;
				var date = SharedPreferencesManager.GetLastThermoSyncDate(this);
				// Readings are filtered by TemperatureLogic against the last saved sync date
				// before the next screen is chosen.
				var validTemperatures = new TemperatureLogic().SelectValidTemperatures(temperatureList, date);

				SetVisibleProgress (false);
				StartNextActivity (validTemperatures);
			});
		}
		
		private void OnSyncStart(object sender, EventArgs e)
		{
			RunOnUiThread (() =>
			{
				SetVisibleProgress(true);
			});
		}
		
		private void InitSync ()
		{
			if (_manager == null)
			{
				_manager = new HTThermometerManager();
				_manager.OnErrorOccurred += OnErrorOccurred;
				_manager.OnUpdateTemperatures += OnUpdateTemperatures;
				_manager.OnSyncStart += OnSyncStart;
				// The device id saved by the initial setting screen is handed to the manager
				// before Start is called.
				_manager.DeviceId = SharedPreferencesManager.GetTheromoeterDeviceId(this);
			}
		}
		
		private void StopSync ()
		{
			try
			{
				_manager.Stop ();
			}
			catch
			{
			}
		}
		
		private void SetVisibleProgress (bool isVisible)
		{
			var imageView = FindViewById<ImageView>(Resource.Id.thermometer_sync_progress);
			var textView = FindViewById<TextView>(Resource.Id.thermometer_sync_message1);
			// The cast requires the ImageView's drawable to be an AnimationDrawable.
			var animation = (AnimationDrawable) imageView.Drawable;

			if (isVisible)
			{
				// A running animation is left alone, so repeated OnSyncStart events do not restart
				// it; hiding always stops it.
				if (!animation.IsRunning)
				{
					animation.Start ();
					imageView.Visibility = ViewStates.Visible;
					textView.Visibility = ViewStates.Visible;
				}
			}
			else
			{
				animation.Stop ();
				imageView.Visibility = ViewStates.Invisible;
				textView.Visibility = ViewStates.Invisible;
			}
		}
		
		private void StartNextActivity (System.Collections.Generic.List<Temperature> saveTemperatureList)
		{
			// Example: zero readings open the empty-data record screen, one reading opens
			// RecordActivity with that temperature, and two or more open the list screen. Each
			// path finishes this activity.
			if (saveTemperatureList.Count == 0)
			{
				var intent = RecordActivity.CreateThermoDataEmptyIntent (this , true);
				StartActivity (intent);
				Finish ();
			}
			else if (saveTemperatureList.Count == 1)
			{
				var temperature = saveTemperatureList.FirstOrDefault ();
				var intent = RecordActivity.CreateTemperatureIntent (this , temperature);
				StartActivity (intent);
				Finish ();
			}
			else
			{
				var intent = ThermoTemperatureListActivity.CreateIntent(this, saveTemperatureList, false);
				StartActivity(intent);
				Finish();
			}
		}

		private void MoveErrorPage (ThermometerErrorEventArgs.ErrorTypeEnum errType)
		{
			switch (errType)
			{
				// A SynchronizedError is handled as an empty list, so it reaches the same
				// empty-data record screen as a sync whose filtered list is empty.
				case ThermometerErrorEventArgs.ErrorTypeEnum.SynchronizedError:
					StartNextActivity(new System.Collections.Generic.List<Temperature>());
					break;
				default:
					// Other errors open the sync error screen with the last flag false, whereas
					// the initial setting screen passes true.
					StartActivity (ThermometerSyncErrorActivity.CreateErrorIntent (this, errType, false, false));
					break;
			}

		}
	}
}
