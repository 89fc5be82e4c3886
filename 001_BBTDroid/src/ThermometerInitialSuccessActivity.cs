/*
 * Completion screen shown after pairing, with two buttons that both return to HomeActivity in a
 * cleared task. One of them also opens the temperature transfer screen at once.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using BBTCore;
using Android.OS;
using Android.Runtime;

namespace BBT.Droid
{
	[Activity (Label = "@string/device_initial_sync" , ScreenOrientation=ScreenOrientation.Portrait, Theme = "@style/CustomActivityTheme")]
	public class ThermometerInitialSuccessActivity : BaseActivity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.thermometer_initialsetting_success_activity);

			var saveDataButton = FindViewById<Button>(Resource.Id.thermometer_initialsetting_success_activity_button);
			// The IsFinishing check ignores taps that arrive after the activity has started
			// finishing.
			saveDataButton.Click += (sender, e) =>
			{
				if (!IsFinishing)
				{
					GAManager.GetInstance(this).TrackEvent("設定" , "クリック" , "設定_東芝初期設定完了_今すぐ記録する");
					var homeIntent = new Intent (this, typeof (HomeActivity));
					homeIntent.PutExtra ("FromSaveDataAfterThermometerSelection" , true);
					homeIntent.SetFlags (ActivityFlags.ClearTask | ActivityFlags.NewTask);
					var syncIntent = new Intent (this, typeof (ThermometerSyncActivity));
					// StartActivities places HomeActivity, carrying the
					// FromSaveDataAfterThermometerSelection extra, beneath
					// ThermometerSyncActivity, so leaving the transfer screen returns to a fresh
					// home screen.
					StartActivities (new[] { homeIntent, syncIntent });
				}
			};

			var homeButton = FindViewById<Button>(Resource.Id.thermometer_initialsetting_success_activity_home_button);
			homeButton.Click += (sender, e) =>
				{
					if (!IsFinishing)
					{
						GAManager.GetInstance(this).TrackEvent("設定" , "クリック" , "設定_東芝初期設定完了_ホームへ");
						var homeIntent = new Intent(this, typeof(HomeActivity));
						homeIntent.SetFlags (ActivityFlags.ClearTask | ActivityFlags.NewTask);
						// This button starts only HomeActivity in the cleared task, without the
						// extra.
						StartActivity(homeIntent);
					}
				};
		}
	}
}
