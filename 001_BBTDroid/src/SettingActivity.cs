/*
 * Hosts the settings screen. It sets up the custom action bar and menu, showing the notice badge
 * in both. Each time it resumes, it reloads the bottom banner and reapplies the SettingFragment
 * preferences. IsValidActivity lets other code tell whether an instance is between OnCreate and
 * OnDestroy.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using static BBTCore.AdParam;
using static BBT.Droid.CustomDialogFragment;

namespace BBT.Droid
{
	[Activity(
		Name = "bbt.droid.SettingActivity",
		Label = "@string/setting_title",
		ScreenOrientation = ScreenOrientation.Portrait,
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
		Theme = "@style/CustomActivityTheme")]
	public class SettingActivity : BaseMenuActivity
	{
		const int NetworkErrorAlertId = 10008;
		/// <summary>
		/// True from OnCreate until OnDestroy.
		/// </summary>
		public static bool IsValidActivity { get; private set; }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.activity_setting);

			CustomMenuActionbar(this, false, Title);
			PrepareMenuView();
			// One read of the badge flag drives both the menu and the navigation view.
			bool canDisplayNmark = SharedPreferencesManager.GetIsDisplayNBadgeForNotice(this.ApplicationContext);
			DisplayMenuNmark(canDisplayNmark);
			menuView.DisplayNavigationNmark(canDisplayNmark);
			IsValidActivity = true;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			IsValidActivity = false;
		}

		protected override void OnResume()
		{
			base.OnResume();
			var bannerView = FindViewById<BBT.Droid.BannerView>(Resource.Id.banner_view);
			bannerView.Load(Position.setting_bottom);

			var settingFragment = FragmentManager.FindFragmentById(Resource.Id.pref_fragment) as SettingFragment;
			// Preferences are reapplied on every resume, so settings changed on other screens show
			// up when the user returns here.
			settingFragment.SettingPreferences();

			// Reaching the settings screen ends any Valnevik flow and releases merge-flow data.
			BbtApplication.IsValneVikFlowing = false;

			BBTCore.MergeFlowDataManager.Release();
		}
	}
}
