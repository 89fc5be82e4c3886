/*
 * Debug screen that reads and flips first-run and account-link preference values. Each button
 * changes one value through SharedPreferencesManager, shows a short toast where it applies, and
 * then calls RefreshConponents. RefreshConponents reads every value again into its TextView.
 * OnResume does the same, so the labels match values changed on other screens.
 */
using Android.Widget;
using Android.App;
using Android.OS;
using Android.Content;

using BBTCore;
using AlertDialog = Android.App.AlertDialog;

namespace BBT.Droid
{
    [Activity(Label = "MockValneVikFlowStateActivity")]
    public class MockValneVikFlowStateActivity : BaseActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MockValneVikFlowState);

            var btnToggle = FindViewById<Button>(Resource.Id.btnToggle);
            btnToggle.Click += (sender, args) =>
            {
                // Moves the flow type to the next numeric value and wraps after 3: 0 becomes 1,
                // and 3 becomes (3+1) % 4 = 0.
                var status = (int)SharedPreferencesManager.GetValneVikInitFlowType(this);
                status = ++status % 4;
                SharedPreferencesManager.SaveValneVikInitFlowType(this, (ValneVikInitFlowType)status);

                RefreshConponents();
            };

            var btnFirstTime = FindViewById<Button>(Resource.Id.btnFirstTime);
            btnFirstTime.Click += (sender, args) =>
            {
                var status = SharedPreferencesManager.GetInitialBoot(this);

                // Each toggle saves the opposite of the stored value, and the toast shows the new
                // state.
                SharedPreferencesManager.SaveInitialBoot(this, !status);

                Toast.MakeText(this, (!status) ? "On" : "Off", ToastLength.Short).Show();
                RefreshConponents();
            };
            

            var btnClearValneVikID = FindViewById<Button>(Resource.Id.btnClearValneVikID);
            btnClearValneVikID.Click += (sender, args) =>
            {
                // Removes the client token and the uid. A temporary uid is created only when none
                // is stored, so an existing one is kept.
                SharedPreferencesManager.DeleteClientToken(this);
                SharedPreferencesManager.DeleteUid(this);
                if (SharedPreferencesManager.GetTemporaryUid(this) == null)
                {
                    SharedPreferencesManager.SaveTemporaryUid(this, TemporaryUidCreateUtils.TemporaryUidCode());
                }

                Toast.MakeText(this, "Clear", ToastLength.Short).Show();
                RefreshConponents();
            };

            var btnMergeFlag = FindViewById<Button>(Resource.Id.btnMergeFlag);
            btnMergeFlag.Click += (sender, args) =>
            {
                var status = SharedPreferencesManager.GetMergeValneVikDataCompleteFlag(this);

                SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(this, !status);

                Toast.MakeText(this, (!status) ? "On" : "Off", ToastLength.Short).Show();
                RefreshConponents();
            };

            var btnInitializedPhase = FindViewById<Button>(Resource.Id.btnInitializedPhase);
            btnInitializedPhase.Click += (sender, args) =>
            {
                var status = SharedPreferencesManager.GetInduceValneVikCompleteFlag(this);

                SharedPreferencesManager.SaveInduceValneVikCompleteFlag(this, !status);

                Toast.MakeText(this, (!status) ? "On" : "Off", ToastLength.Short).Show();
                RefreshConponents();
            };

            var btnPhase = FindViewById<Button>(Resource.Id.btnPhase);
            // The handler is empty, so tapping this button changes nothing.
            btnPhase.Click += (sender, args) =>
            {
            };
        }

        protected override void OnResume()
        {
            base.OnResume();

            RefreshConponents();
        }

        /// <summary>
        /// Only reads preferences and updates labels, writing nothing back, so it can run after
        /// every change and on each resume.
        /// </summary>
        private void RefreshConponents()
        {
            ValneVikInitFlowType state = SharedPreferencesManager.GetValneVikInitFlowType(this);
            var text = "None";
            // Both NewAndUpdat values share one label; any value other than these and Setting
            // shows "None".
            if ((state == ValneVikInitFlowType.NewAndUpdatLogineUser) ||
                (state == ValneVikInitFlowType.NewAndUpdatRegistereUser))
            {
                text = "NewAndUpdateUser";
            }
            else if (state == ValneVikInitFlowType.Setting)
            {
                text = "Setting";
            }

            var tvState = FindViewById<TextView>(Resource.Id.tvState);
            tvState.Text = text;

            bool status = SharedPreferencesManager.GetInitialBoot(this);
            var tvFirstTime = FindViewById<TextView>(Resource.Id.tvFirstTime);
            tvFirstTime.Text = (status) ? "On" : "Off";

            string tocken = SharedPreferencesManager.GetClientToken(this);
            var tvClearValneVikID = FindViewById<TextView>(Resource.Id.tvClearValneVikID);
            // Shows only whether a client token is stored, not the token itself.
            tvClearValneVikID.Text = (tocken != null) ? "ある" : "ない";

            status = SharedPreferencesManager.GetMergeValneVikDataCompleteFlag(this);
            var tvMergeFlag = FindViewById<TextView>(Resource.Id.tvMergeFlag);
            tvMergeFlag.Text = (status) ? "On" : "Off";

            status = SharedPreferencesManager.GetInduceValneVikCompleteFlag(this);
            var tvInitializedPhase = FindViewById<TextView>(Resource.Id.tvInitializedPhase);
            tvInitializedPhase.Text = status ? "On" : "Off";
        }
    }
}
