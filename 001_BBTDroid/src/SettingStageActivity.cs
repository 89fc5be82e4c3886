/*
 * Lets the user change the hope stage by tapping one of three rows. Each tap sets the stage field
 * and shows only that row's check image. The confirm button is enabled only while the stage is one
 * of the three keys. On confirm, SendHopeType gets the stage and a callback, and the stage is
 * saved locally and the screen closed only inside that callback.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using static BBTCore.ProfileDto;

namespace BBT.Droid
{
    /// <summary>
    /// Settings screen to change the hope stage; the first-run counterpart is HopeStageSelectActivity.
    /// </summary>
    [Activity(Label = "@string/preference_key_hope_type", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation, Theme = "@style/CustomActivityTheme")]
    public class SettingStageActivity : BaseActivity
    {
        /// <summary>
        /// Maps each selectable stage to its check image; its keys also decide whether confirm is
        /// enabled.
        /// </summary>
        private readonly Dictionary<HopeTypeCode, ImageView> checkViews = new Dictionary<HopeTypeCode, ImageView>();
        private Button confirmButton;
        private HopeTypeCode stage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.hope_stage_select);

            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);

            confirmButton = FindViewById<Button>(Resource.Id.ok);
            AddStage(Resource.Id.birth_control_layout, Resource.Id.birth_control_imageview, HopeTypeCode.BirthControl);
            AddStage(Resource.Id.pregnance_layout, Resource.Id.pregnance_imageview, HopeTypeCode.Pregnancy);
            AddStage(Resource.Id.during_pregnance_layout, Resource.Id.during_pregnance_imageview, HopeTypeCode.DuringPregnancy);

            // The stored stage is marked; with none stored (Undefine) nothing is marked yet.
            stage = SharedPreferencesManager.GetHopeType(ApplicationContext);
            ShowStage();

            // The stage is read at click time, so the last row tapped is sent; saving and Finish
            // wait for the callback.
            confirmButton.Click += (sender, e) => SendHopeType(stage, () =>
            {
                SharedPreferencesManager.SaveHopeType(ApplicationContext, stage);
                Finish();
            });
        }

        private void AddStage(int layoutId, int imageViewId, HopeTypeCode code)
        {
            // Adding the same code twice would replace the earlier image, keeping one check per
            // stage.
            checkViews[code] = FindViewById<ImageView>(imageViewId);
            FindViewById<LinearLayout>(layoutId).Click += (sender, e) =>
            {
                stage = code;
                ShowStage();
            };
        }

        private void ShowStage()
        {
            foreach (var pair in checkViews)
            {
                // At most one check is visible, the one whose key equals the current stage.
                pair.Value.Visibility = pair.Key == stage ? ViewStates.Visible : ViewStates.Gone;
            }
            // A stage that is not a key, such as Undefine, keeps confirm disabled until a row is
            // tapped.
            confirmButton.Enabled = checkViews.ContainsKey(stage);
        }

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
