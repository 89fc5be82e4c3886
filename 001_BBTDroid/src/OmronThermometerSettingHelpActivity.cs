using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BBTCore;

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
		private OmronConnectTransfer transfer;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.omron_thermometer_setting_help_activity);

			ActionBar.SetDisplayHomeAsUpEnabled (false);
			ActionBar.SetDisplayShowHomeEnabled (true);
			ActionBar.SetDisplayUseLogoEnabled (true);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetLogo (Resource.Drawable.Icon_Header);

			// After a finished setting, closing the message returns to the recording-method settings.
			transfer = new OmronConnectTransfer (this, Const.OmronConnectReturnActivity_Setting_Schema, Const.OmronConnectReturnActivity_Setting_Host, GetString (Resource.String.omron_setting_success_title), () =>
			{
				var intent = new Intent (this, typeof (SettingThermoActivity));
				intent.SetFlags (ActivityFlags.ClearTop);
				StartActivity (intent);
				Finish ();
			});
			var startButton = FindViewById<Button> (Resource.Id.omron_setting_help_start);
			startButton.Click += (sender, e) => transfer.Open ();

			// Started afresh by the callback when this screen was gone meanwhile.
			transfer.ReceiveCallback (Intent.Data);
		}

		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
			transfer.ReceiveCallback (intent.Data);
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				Finish ();
			}
			return base.OnOptionsItemSelected (item);
		}
	}
}
