/*
 * Shows a fixed text page about the information the app acquires, using the shared normal_content
 * layout, and closes when the action bar's Home is tapped.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
    /// <summary>
    /// Page that tells what information the app acquires.
    /// </summary>
    [Activity(Name = "bbt.droid.SettingInfoActivity", Label = "@string/setting_info_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class SettingInfoActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.normal_content);

            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);

            // The generic layout's text view gets this page's own string resource.
            FindViewById<TextView>(Resource.Id.normal_content_backbroundView).Text = GetString(Resource.String.setting_info_text);
        }

        /// <summary>
        /// Only Home is handled here and closes the page; everything else falls through to the base
        /// class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
