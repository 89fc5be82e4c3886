/*
 * Lists several thermometer readings passed in through the intent as parcelables, one ticked
 * checkbox each. Save keeps the ticked readings and stores them on a background task with
 * SaveTemperatures. The task stores them locally without a client token and through the facade
 * with one. Back on the UI thread, success records today's sync date and the latest saved day,
 * then closes; failure shows a dialog and stays open.
 */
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

namespace BBT.Droid
{
	/// <summary>
	/// Several thermometer readings at once: every reading starts ticked, and the ticked ones are
	/// recorded together.
	/// </summary>
	[Activity (Label = "@string/record_title", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/CustomActivityTheme")]
	public class ThermoTemperatureListActivity : BaseActivity
	{
		private const string ExtraKeyTemperatures = "temperatures";
		private const string ExtraKeyIsTerumo = "isTerumo";

		/// <summary>
		/// Parallel to _checks by index: reading i belongs to checkbox i.
		/// </summary>
		private List<Temperature> _temperatures;
		private readonly List<CheckBox> _checks = new List<CheckBox> ();

		public static Intent CreateIntent (Context context, List<Temperature> temperatures, bool isTerumo)
		{
			var intent = new Intent (context, typeof (ThermoTemperatureListActivity));
			// Each reading is wrapped in a ParcelableTemperature for the extra; OnCreate unwraps
			// them in the same order.
			intent.PutParcelableArrayListExtra (ExtraKeyTemperatures, temperatures.Select (t => (IParcelable) new ParcelableTemperature (t)).ToList ());
			intent.PutExtra (ExtraKeyIsTerumo, isTerumo);
			return intent;
		}

		/// <summary>
		/// Stores the readings on the phone; a logged-in user's readings go through the facade, which
		/// also sends them to the server. A local failure reads as a disk space shortage, as in the
		/// facade.
		/// </summary>
		public static ValneVikExecuteResult SaveTemperatures (Context context, List<Temperature> temperatures)
		{
			// Without a client token only the local store is written, and any result other than
			// Success maps to DiskSpaceShortage.
			if (SharedPreferencesManager.GetClientToken (context) == null)
			{
				var result = new TemperatureLogic ().InsertOrReplaceAll (temperatures);
				return result == TemperatureLogic.Result.Success ? ValneVikExecuteResult.Success : ValneVikExecuteResult.DiskSpaceShortage;
			}
			var facade = new ValneVikTemperatureListFacade (new ValneVikInfoDao (context));
			// The facade gets the current network status and two callbacks that store the profile
			// data it hands back.
			return facade.SaveTemperatureList (NetworkInfoManager.IsValidNetworkStatus (context), temperatures,
				dto => SharedPreferencesManager.SaveProfileData (context, dto),
				dto => SharedPreferencesManager.SaveCustomProfileData (context, dto));
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.thermo_temperature_list_activity);

			ActionBar.SetDisplayHomeAsUpEnabled (false);
			ActionBar.SetDisplayShowHomeEnabled (true);
			ActionBar.SetDisplayUseLogoEnabled (true);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetLogo (Resource.Drawable.Icon_Header);

			// The cast assumes every parcelable under this key is a ParcelableTemperature.
			_temperatures = Intent.GetParcelableArrayListExtra (ExtraKeyTemperatures).Cast<ParcelableTemperature> ().Select (p => p.ToCoreObject ()).ToList ();
			var list = FindViewById<LinearLayout> (Resource.Id.thermo_temperature_list);
			foreach (var temperature in _temperatures)
			{
				var check = (CheckBox) LayoutInflater.Inflate (Resource.Layout.item_thermo_temperature, list, false);
				// The label shows the date, the value and ℃; every box starts ticked.
				check.Text = DateUtils.StringFromDateJapanFormat (temperature.Day) + " " + temperature.ParseString () + "℃";
				check.Checked = true;
				_checks.Add (check);
				list.AddView (check);
			}

			var saveButton = FindViewById<Button> (Resource.Id.thermo_temperature_list_save);
			saveButton.Click += (sender, e) => Save ();

			var cancelText = FindViewById<TextView> (Resource.Id.thermo_temperature_list_cancel);
			cancelText.Click += (sender, e) =>
			{
				Finish ();
			};
		}

		protected override void OnResume ()
		{
			// Cleared before base.OnResume; the page view is then tracked here, keyed by the
			// isTerumo extra, which reads as false when missing.
			this.trackingActivityAuto = false;
			base.OnResume ();
			GAManager.GetInstance (this).TrackPageViewByKey (Intent.GetBooleanExtra (ExtraKeyIsTerumo, false) ? "thermo_temperautre_list_terumo" : "thermo_temperautre_list_toshiba");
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
		/// Nothing happens while no reading is ticked.
		/// </summary>
		private void Save ()
		{
			// The index overload of Where pairs reading i with checkbox i, so only ticked readings
			// are kept.
			var selected = _temperatures.Where ((t, i) => _checks[i].Checked).ToList ();
			if (selected.Count == 0)
			{
				return;
			}

			var loadingView = new LoadingView (this);
			loadingView.Show ();
			// The save runs off the UI thread; the continuation goes back to the UI thread and
			// acts after the loading view has closed.
			Task.Run (() => SaveTemperatures (ApplicationContext, selected))
				.ContinueWith (task => RunOnUiThread (() => loadingView.Dismiss (() =>
				{
					var result = task.Result;
					if (ValneVikResultHandler.IsSuccess (result))
					{
						SharedPreferencesManager.SaveLastThermoSyncDate (ApplicationContext, DateTime.Today);
						// The latest saved day, so readings for the 3rd and the 5th store the 5th.
						BbtApplication.LastEditRecordDate.Date = selected.Max (t => t.Day);
						Finish ();
						return;
					}

					// On failure the screen stays open with the same ticks, and the dialog's title
					// and text come from the result.
					var dialog = new CustomDialog (this);
					dialog.Title = ValneVikResultHandler.GetDialogTitleForSyncData (result);
					dialog.Text = ValneVikResultHandler.GetDialogMessageForSyncData (result);
					dialog.PositiveText = GetString (Resource.String.common_close);
					dialog.ClickPositive += (a, b) =>
					{
						dialog.Dismiss ();
					};
					dialog.Show ();
				})));
		}
	}
}
