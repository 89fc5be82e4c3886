/*
 * Shows the error page of a thermometer transfer. CreateErrorIntent packs the error type as an int
 * together with two flags. OnCreate reads them back and takes a title and message pair from
 * GetTexts. Retry starts either the initial setting or the sync screen, depending on
 * isInitialSetting, and closes this page. Help opens the failed-transfer web page, and close just
 * finishes.
 */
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
	/// Error page of the Toshiba thermometer: what went wrong and what to do, a retry of the screen
	/// that failed and the help page for failed transfers.
	/// </summary>
	[Activity (Label = "@string/thermo_sync_error_label", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/CustomActivityTheme")]
	public class ThermometerSyncErrorActivity : BaseActivity
	{
		/// <summary>
		/// These keys tie CreateErrorIntent to the reads in OnCreate; a changed key on one side
		/// makes the other fall back to defaults.
		/// </summary>
		private const string ExtraKeyErrorType = "errorType";
		private const string ExtraKeyIsTerumo = "isTerumo";
		private const string ExtraKeyIsInitialSetting = "isInitialSetting";

		/// <summary>
		/// isTerumo is false from every present caller; the page reads the same for both makers.
		/// isInitialSetting makes the retry go back to the initial setting instead of the sync.
		/// </summary>
		public static Intent CreateErrorIntent (Context context, ThermometerErrorEventArgs.ErrorTypeEnum errorType, bool isTerumo, bool isInitialSetting)
		{
			var intent = new Intent (context, typeof (ThermometerSyncErrorActivity));
			// Stored as an int and cast back in OnCreate, so a type that is absent reads as
			// Failed.
			intent.PutExtra (ExtraKeyErrorType, (int) errorType);
			intent.PutExtra (ExtraKeyIsTerumo, isTerumo);
			intent.PutExtra (ExtraKeyIsInitialSetting, isInitialSetting);
			return intent;
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.thermometer_sync_error_activity);

			ActionBar.SetDisplayHomeAsUpEnabled (false);
			ActionBar.SetDisplayShowHomeEnabled (true);
			ActionBar.SetDisplayUseLogoEnabled (true);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetLogo (Resource.Drawable.Icon_Header);

			// Without the extra, the page shows the failed texts.
			var errorType = (ThermometerErrorEventArgs.ErrorTypeEnum) Intent.GetIntExtra (ExtraKeyErrorType, (int) ThermometerErrorEventArgs.ErrorTypeEnum.Failed);
			// Item1 is the title resource and Item2 the message resource.
			var texts = GetTexts (errorType);
			FindViewById<TextView> (Resource.Id.thermometer_sync_error_title).Text = GetString (texts.Item1);
			FindViewById<TextView> (Resource.Id.thermometer_sync_error_message).Text = GetString (texts.Item2);

			var retryButton = FindViewById<Button> (Resource.Id.thermometer_sync_error_retry);
			retryButton.Click += (sender, e) =>
			{
				var isInitialSetting = Intent.GetBooleanExtra (ExtraKeyIsInitialSetting, false);
				// A missing flag reads as false, so the retry then goes to the sync screen.
				StartActivity (new Intent (this, isInitialSetting ? typeof (ThermometerInitialSettingActivity) : typeof (ThermometerSyncActivity)));
				// Finished after starting the retry, so the error page is not left under the
				// retried screen.
				Finish ();
			};

			var helpButton = FindViewById<Button> (Resource.Id.thermometer_sync_error_help);
			helpButton.Click += (sender, e) =>
			{
				// The help page opens on top; this page stays, so going back returns to it.
				StartActivity (ThermoHelpWebViewActivity.CreateIntent (this, ThermoHelpWebViewActivity.PageType.SyncUnsuccessful));
			};

			var closeText = FindViewById<TextView> (Resource.Id.thermometer_sync_error_close);
			closeText.Click += (sender, e) =>
			{
				Finish ();
			};
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				Finish ();
			}
			// Home finishes the page, and the item is still passed to the base class.
			return base.OnOptionsItemSelected (item);
		}

		/// <summary>
		/// The title and help text of an error type; a type without its own texts reads as a failed
		/// transfer.
		/// </summary>
		private static Tuple<int, int> GetTexts (ThermometerErrorEventArgs.ErrorTypeEnum errorType)
		{
			// Timeout, for example, gives the timeout pair; Failed and any value not listed give
			// the failed pair.
			switch (errorType)
			{
				case ThermometerErrorEventArgs.ErrorTypeEnum.Disabled:
					return Tuple.Create (Resource.String.thermo_sync_error_title_disabled, Resource.String.thermo_sync_error_help_disabled);
				case ThermometerErrorEventArgs.ErrorTypeEnum.NotSupported:
					return Tuple.Create (Resource.String.thermo_sync_error_title_not_supported, Resource.String.thermo_sync_error_help_not_supported);
				case ThermometerErrorEventArgs.ErrorTypeEnum.Timeout:
					return Tuple.Create (Resource.String.thermo_sync_error_title_timeout, Resource.String.thermo_sync_error_help_timeout);
				case ThermometerErrorEventArgs.ErrorTypeEnum.NoData:
					return Tuple.Create (Resource.String.thermo_sync_error_title_no_data, Resource.String.thermo_sync_error_help_no_data);
				case ThermometerErrorEventArgs.ErrorTypeEnum.OtherDevice:
					return Tuple.Create (Resource.String.thermo_sync_error_title_other_device, Resource.String.thermo_sync_error_help_other_device);
				case ThermometerErrorEventArgs.ErrorTypeEnum.NoPermissions:
					return Tuple.Create (Resource.String.thermo_sync_error_title_no_permissions, Resource.String.thermo_sync_error_help_no_permissions);
				default:
					return Tuple.Create (Resource.String.thermo_sync_error_title_failed, Resource.String.thermo_sync_error_help_failed);
			}
		}
	}
}
