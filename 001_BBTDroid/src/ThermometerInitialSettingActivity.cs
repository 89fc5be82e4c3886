/*
 * Pairs a thermometer for the first time and stores its device id. OnResume asks for the
 * microphone permission on API 23 and later. InitSync then creates one HTThermometerManager and
 * subscribes to its three events before Start is called. Data from the device saves the id and the
 * HT201 input type and opens the success screen. Errors or a refused permission open the sync
 * error screen. OnPause stops the manager and OnDestroy unsubscribes.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using BBTCore;
using Android.OS;
using Android.Runtime;
using System;

namespace BBT.Droid
{
	[Activity (Label = "@string/device_initial_sync" , ScreenOrientation=ScreenOrientation.Portrait, Theme = "@style/CustomActivityTheme", LaunchMode = LaunchMode.SingleTop)]
	public class ThermometerInitialSettingActivity : BaseActivity, ActivityCompat.IOnRequestPermissionsResultCallback
	{
		private IThermometer _manager;
		/// <summary>
		/// The permission array and request code are passed to RequestPermissions and checked again
		/// in OnRequestPermissionsResult.
		/// </summary>
		readonly string[] PermissionRecordAudio = {Android.Manifest.Permission.RecordAudio};
		private System.Threading.Tasks.Task _errorTask;
		private const int RequestRecordAudioId = 0;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.thermometer_initialsetting_activity);

			ActionBar.SetDisplayHomeAsUpEnabled(false);
			ActionBar.SetDisplayShowHomeEnabled(true);
			ActionBar.SetDisplayUseLogoEnabled(true);
			ActionBar.SetHomeButtonEnabled(true);
			ActionBar.SetLogo(Resource.Drawable.Icon_Header);

			var cancelText = FindViewById<TextView>(Resource.Id.thermometer_initialsetting_activity_cancel);
			cancelText.Click += (a, b) =>
			{
				if (!IsFinishing)
				{
					GAManager.GetInstance(this).TrackEvent("設定" , "クリック" , "設定_東芝初期設定_キャンセルする");
					Finish();
				}
			};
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
			// Set before base.OnResume so the base class sees it during this resume.
			ignoreOnceDoProcess = true;
			base.OnResume ();
			// When resumed from the background, the screen sets the application's background flag
			// and closes instead of syncing.
			if (IsFromBackground)
			{
				((BbtApplication) Application).ShouldDoBackgroundProcess = true;
				Finish ();
			}
			else
			{
				// Before API 23 the record-audio permission is granted at install time, so sync
				// starts without a runtime request.
				if (Build.VERSION.SdkInt < BuildVersionCodes.M)
				{
					InitSync ();
					_manager.Start ();
				}
				else
				{
					RequestAudioRecordPermission ();
				}
				Window.AddFlags (WindowManagerFlags.KeepScreenOn);
			}
		}
		
		protected override void OnPause()
		{
			base.OnPause ();
			Window.ClearFlags (WindowManagerFlags.KeepScreenOn);
			if (_manager != null)
			{
				StopSync();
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
		
		public override void OnRequestPermissionsResult (int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
		{
			if (requestCode == RequestRecordAudioId)
			{
				// An empty result array counts as refused, the same as a denial.
				if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
				{
					InitSync ();
					_manager.Start ();
				}
				else
				{
					StartActivity (ThermometerSyncErrorActivity.CreateErrorIntent (this , ThermometerErrorEventArgs.ErrorTypeEnum.NoPermissions , false , true));
					Finish ();
				}
			}
		}
		
		private void InitSync ()
		{
			// The manager is created and subscribed only once, so later resumes reuse it with a
			// single set of handlers.
			if (_manager == null)
			{
				_manager = new HTThermometerManager ();
				_manager.OnErrorOccurred += OnErrorOccurred;
				_manager.OnUpdateTemperatures += OnUpdateTemperatures;
				_manager.OnSyncStart += OnSyncStart;
			}
		}

		private void RequestAudioRecordPermission ()
		{
			if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission (this , Android.Manifest.Permission.RecordAudio) == Permission.Granted)
			{
				InitSync ();
				_manager.Start ();
				return;
			}
			
			// When the system reports that a rationale should be shown, no request is made and the
			// error screen opens directly.
			if (ShouldShowRequestPermissionRationale (Android.Manifest.Permission.RecordAudio))
			{
				StartActivity (ThermometerSyncErrorActivity.CreateErrorIntent (this , ThermometerErrorEventArgs.ErrorTypeEnum.NoPermissions , false, true));
				Finish ();
				return;
			}

			this.RequestPermissions (PermissionRecordAudio , RequestRecordAudioId);					
		}


		private void OnErrorOccurred(object sender, ThermometerErrorEventArgs e)
		{
			// Only one error is handled at a time. _errorTask is cleared on the UI thread after
			// Finish, so errors arriving in the meantime are dropped.
			if (_errorTask != null) return;
			_errorTask = System.Threading.Tasks.Task.Run (() =>
				{
					RunOnUiThread (async ()=>
						{
							StopSync ();
							MoveErrorPage (e.ErrorType);
							await System.Threading.Tasks.Task.Delay (100);
							Finish ();
							_errorTask = null;
						});
				});
		}
		
		private void OnUpdateTemperatures(object sender, ThermometerDataEventArgs e)
		{
			RunOnUiThread(async () =>
			{
				StopSync();

				// Waits 100 ms after stopping before the id and input type are saved and the
				// success screen opens.
				await System.Threading.Tasks.Task.Delay (100);
				SharedPreferencesManager.SaveThermometerDeviceId (this , e.DeviceId);
				SharedPreferencesManager.SaveTemperatureInputType (this , TemperatureInputType.HT201);
				StartActivity (typeof (ThermometerInitialSuccessActivity));
				Finish ();
			});
		}
		
		private void OnSyncStart(object sender, EventArgs e)
		{
			RunOnUiThread (() => { });
		}

		private void MoveErrorPage(ThermometerErrorEventArgs.ErrorTypeEnum errType)
		{
			StartActivity (ThermometerSyncErrorActivity.CreateErrorIntent (this, errType , false , true));
		}
		
		private void StopSync ()
		{
			// Exceptions from Stop are swallowed, so a failing Stop does not propagate to OnPause
			// or the event handlers.
			try
			{
				_manager.Stop ();
			}
			catch
			{
			}
		}
	}
}
