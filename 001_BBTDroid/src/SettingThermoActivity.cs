/*
 * Shows which thermometer the stored temperature input type names, and offers a button to pick
 * another and a link to the sync help page. The device name is read again in OnResume, so a choice
 * made on the selection screen appears on return. GetDeviceName maps the three known types to
 * their strings, and any other value shows the unselected text.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
	/// <summary>
	/// The recording-method settings screen: shows the thermometer the temperatures come from and
	/// leads to the selection of another one.
	/// </summary>
	[Activity (Name = "bbt.droid.SettingThermoActivity", Label = "@string/thermo_setting_title", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/CustomActivityTheme")]
	public class SettingThermoActivity : BaseActivity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.setting_thermo_activity);

			// The logo replaces the up arrow, but taps on it still arrive as the Home item.
			ActionBar.SetDisplayHomeAsUpEnabled (false);
			ActionBar.SetDisplayShowHomeEnabled (true);
			ActionBar.SetDisplayUseLogoEnabled (true);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetLogo (Resource.Drawable.Icon_Header);

			var changeButton = FindViewById<Button> (Resource.Id.setting_thermo_change);
			changeButton.Click += (sender, e) =>
			{
				// The selection screen is opened on top of this one, which stays in the back
				// stack.
				StartActivity (new Intent (this, typeof (SelectionThermometerActivity)));
			};

			var howToSyncText = FindViewById<TextView> (Resource.Id.setting_thermo_how_to_sync);
			howToSyncText.Click += (sender, e) =>
			{
				StartActivity (ThermoHelpWebViewActivity.CreateIntent (this, ThermoHelpWebViewActivity.PageType.HowToSync));
			};
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			// Read on every return, since the selection screen may have changed the thermometer.
			FindViewById<TextView> (Resource.Id.setting_thermo_device).Text = GetDeviceName ();
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				Finish ();
			}
			// After Finish the item still goes to the base class, and its result is returned.
			return base.OnOptionsItemSelected (item);
		}

		private string GetDeviceName ()
		{
			// Any stored value other than the three cases below, including none, falls to the
			// unselected text.
			switch (SharedPreferencesManager.GetTemperatureInputType (this))
			{
				case TemperatureInputType.HT201:
					return GetString (Resource.String.preference_ht201_device);
				case TemperatureInputType.W525DZ:
					return GetString (Resource.String.preference_w525dz_device);
				case TemperatureInputType.OMRON:
					return GetString (Resource.String.settinomron_HT20);
				default:
					return GetString (Resource.String.preference_deviceNo_unselect);
			}
		}
	}
}
