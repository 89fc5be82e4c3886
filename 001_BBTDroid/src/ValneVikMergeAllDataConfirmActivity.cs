/*
 * Final confirmation screen of the merge flow. Each of the five cells opens
 * ValneVikMergeDataConfirmActivity for one data type, and the button starts the MergeData loading
 * screen. OnCreate sets the shared IsMegeFlowFromLastConfirm marker to true, and
 * ValneVikAboutUseActivity sets it back to false in its OnResume. Back presses are ignored, so the
 * user leaves only through a cell or the merge button.
 */
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using BBTCore;


namespace BBT.Droid
{
    /// <summary>
    /// データマージフローでの最終確認画面
    /// </summary>
    [Activity(Label = "@string/valnevik_mergeflow_all_data_confirm_title", Theme = "@style/CustomActivityTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class ValneVikMergeAllDataConfirmActivity : BaseActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.valnevik_all_merge_data_confirm_layout);

            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            // This second call overrides the one above it, so the home icon ends up hidden.
            ActionBar.SetDisplayShowHomeEnabled(false);

            FindViewById<RelativeLayout>(Resource.Id.cell_basal_body_temperature_layout).Click += (o, s) =>
            {
                CellClicked(ValneVikMergeDataType.Bbt);
            };
            FindViewById<RelativeLayout>(Resource.Id.cell_body_temperature_layout).Click += (o, s) =>
            {
                CellClicked(ValneVikMergeDataType.Temp);
            };
            FindViewById<RelativeLayout>(Resource.Id.cell_body_weight_layout).Click += (o, s) =>
            {
                CellClicked(ValneVikMergeDataType.Weight);
            };
            FindViewById<RelativeLayout>(Resource.Id.cell_blood_pressure_layout).Click += (o, s) =>
            {
                CellClicked(ValneVikMergeDataType.BloodPressure);
            };
            FindViewById<RelativeLayout>(Resource.Id.cell_memo_layout).Click += (o, s) =>
            {
                CellClicked(ValneVikMergeDataType.Condition);
            };

            FindViewById<Button>(Resource.Id.start_merge_data_button).Click += (o, s) =>
            {
                Intent intent = ValneVikSyncLoadingActivity.MakeIntent(this,ValneVikSyncLoadingActivity.LoadingType.MergeData);
                StartActivity(intent);
            };

            // Marks the merge flow as having reached this final confirmation. The marker lives in
            // the MergeFlowDataManager singleton, so other screens can read it.
            MergeFlowDataManager.Instance.Data.IsMegeFlowFromLastConfirm = true;
            AddDebugButton();
        }

        protected override void OnResume()
        {
            // タイトルとcreate(ログイン直後)
            trackingActivityAuto = false;
            TrackingActivity("チュートリアル_利用データ確認_Link有アプリ有_最終確認");
            base.OnResume();
        }
        
        private void CellClicked(ValneVikMergeDataType dataType)
        {
            // Each cell passes only its data type. The detail screen gets no other state from
            // here.
            Intent intent = ValneVikMergeDataConfirmActivity.MakeIntent(this, dataType);
            StartActivity(intent);
        }

        /// <summary>
        /// Overriding without calling base blocks back navigation from this screen entirely.
        /// </summary>
        public override void OnBackPressed()
        {
            //何もしない
        }
        
		void AddDebugButton()
		{
		}
    }

}
