/*
 * Shows which side holds data before a sync and starts the matching loading screen. The caller
 * passes through MakeIntent whether data should be fetched from ValneVik and an already formatted
 * last-modified date string. That one boolean chooses the tracked view name, the description text
 * and the loading type for the merge button: GetFromValneVik when true, SendToValneVik when false.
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
    [Activity(Label = "", Theme = "@style/CustomActivityTheme", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class ValneVikCheckDataActivity : BaseActivity
    {
        public const string FetchDataFromValneVikKey = "FetchDataFromValneVik";
        public const string FetchLastModifiedDate = "FetchLastModifiedDate";

        /// <summary>
        /// The date string is shown exactly as given. It is not parsed or reformatted here.
        /// </summary>
        public static Intent MakeIntent(Context context, bool isExistDataInValneVik, string latestLastModifiedDateString)
        {
            Intent intent = new Intent(context, typeof(ValneVikCheckDataActivity));
            intent.PutExtra(FetchDataFromValneVikKey, isExistDataInValneVik);
            intent.PutExtra(FetchLastModifiedDate, latestLastModifiedDateString);
            return intent;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.valnevik_check_data_layout);

            ActionBar.SetCustomView(Resource.Layout.actionbar_presentation);
            ActionBar.SetDisplayShowCustomEnabled(true);


            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.perio_menu_actionbar_logo);
            // A missing extra reads as false, which selects the send-to-ValneVik direction.
            bool isFetchDataFromValneVik = Intent.GetBooleanExtra(FetchDataFromValneVikKey, false);
            //DBどっちかにデータあり
            GAManager.GetInstance(this).TrackingView(isFetchDataFromValneVik ? "チュートリアル_利用データ確認_Link有アプリ無" : "チュートリアル_利用データ確認_Link無アプリ有", Class.SimpleName);
            //アプリにデータなし
            if (isFetchDataFromValneVik)
            {
                // Only the fetch case replaces the description. The send case keeps the text from
                // the layout.
                FindViewById<TextView>(Resource.Id.existSelectTypeText).SetText(Resource.String.valnevik_check_data_sync_from_ids_desc);
            }

            string lastModifiedDate = Intent.GetStringExtra(FetchLastModifiedDate);

            // A null or empty date leaves the layout's default text in place.
            if (!string.IsNullOrEmpty(lastModifiedDate))
            {
                FindViewById<TextView>(Resource.Id.lastedUpdateTime).Text = lastModifiedDate;
            }

            var mergeButton = FindViewById<Button>(Resource.Id.merge_data_button);
            // The chosen loading screen starts without NoHistory, so back from it returns here.
            mergeButton.Click += delegate
            {
                GATrackEvent("データ同期開始", "クリック", "データ同期し、「同期完了」ポップアップ", 1);
                Intent intent = null;
                if (isFetchDataFromValneVik)
                {
                    intent = ValneVikSyncLoadingActivity.MakeIntent(this, ValneVikSyncLoadingActivity.LoadingType.GetFromValneVik);
                }
                else
                {
                    intent = ValneVikSyncLoadingActivity.MakeIntent(this, ValneVikSyncLoadingActivity.LoadingType.SendToValneVik);
                }
                StartActivity(intent);
            };
        }
        
        /// <summary>
        /// Every item is reported as handled, and only home finishes the screen.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var ret = true;
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                ret = true;
            }
            return ret;
        }

    }
}
