/*
 * Lets the user pick one of three hope stages, stores it, and during the first-time flow also
 * saves the period data passed in as JSON before sending the app back to SplashActivity. Tapping a
 * row records the stage in a field, shows only that row's check image and enables the confirm
 * button, which stays disabled until a row is tapped. Confirm passes the save-and-navigate handler
 * to SendHopeType as a callback, so saving happens only when that callback is invoked. A database
 * failure while saving period data shows the NoMemoryAlertId dialog and leaves the user on this
 * screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using BBTCore;
using static BBTCore.ProfileDto;

namespace BBT.Droid
{
    /// <summary>
    /// 「希望ステージ情報入力」Activity
    /// </summary>
    [Android.App.Activity(ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation, Label = "@string/stage_select_activity_title", Theme = "@style/CustomActivityTheme")]
    public class HopeStageSelectActivity : BaseActivity
    {
        /// <summary>
        /// Intent extra key whose value is a FirstFlowInitDto serialized as JSON. When it is
        /// absent, confirm saves only the stage preferences and then goes home.
        /// </summary>
        public const string InitData = "InitData";

        private LinearLayout birthControlLayout;
        private LinearLayout pregnanceLayout;
        private LinearLayout duringPregnanceLayout;
        private ImageView birthControlImageView;
        private ImageView pregnanceImageView;
        private ImageView duringPregnanceImageView;
        private Button confirmButton;
        /// <summary>
        /// Holds the enum's default value until a row is tapped. The disabled confirm button keeps
        /// that default from being sent.
        /// </summary>
        private HopeTypeCode stage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Opened by Home's start-up prompt on a cold start: the start-up chain runs here, on top.
            BbtApplication.ShouldDoBackgroundProcess |= Intent.GetBooleanExtra(SplashActivity.StartUpExtraKey, false);

            //Create your application here
            SetContentView(Resource.Layout.hope_stage_select);

            //ActionBar全体を表示しないように設定する
            ActionBar.SetDisplayHomeAsUpEnabled(false);        //左上にActivity階層を表す<をつける機能を表示
            ActionBar.SetDisplayShowHomeEnabled(true);          //action barにデフォルトのアプリアイコンを表示
            ActionBar.SetDisplayUseLogoEnabled(true);           //action barにdrawableで指定した品をアイコンとして使う
            ActionBar.SetHomeButtonEnabled(true);               //左上のアイコンをボタンにする
            ActionBar.SetLogo(Resource.Drawable.logo);

            //Layoutを初期化
            InitLayout();

            //避妊中Layoutをクリックして
            birthControlLayout.Click += (a, b) =>
            {
                // Each of the three row handlers sets the stage, hides the other two check images
                // and enables confirm, so after any tap exactly one image is visible.
                stage = HopeTypeCode.BirthControl;
                birthControlImageView.Visibility = ViewStates.Visible;
                pregnanceImageView.Visibility = ViewStates.Gone;
                duringPregnanceImageView.Visibility = ViewStates.Gone;
                confirmButton.Enabled = true;
            };

            //妊娠したいLayoutをクリックして
            pregnanceLayout.Click += (a, b) =>
            {
                stage = HopeTypeCode.Pregnancy;
                birthControlImageView.Visibility = ViewStates.Gone;
                pregnanceImageView.Visibility = ViewStates.Visible;
                duringPregnanceImageView.Visibility = ViewStates.Gone;
                confirmButton.Enabled = true;
            };

            //妊娠中Layoutをクリックして
            duringPregnanceLayout.Click += (a, b) =>
            {
                stage = HopeTypeCode.DuringPregnancy;
                birthControlImageView.Visibility = ViewStates.Gone;
                pregnanceImageView.Visibility = ViewStates.Gone;
                duringPregnanceImageView.Visibility = ViewStates.Visible;
                confirmButton.Enabled = true;
            };

            //確定ボタンをクリックして
            EventHandler confirm = (a, b) =>
            {
                //GAイベントを送信
                GATrackEvent("希望ステージの選択", "クリック", "「ホームチュートリアル」へ遷移", 1);
                //ステージをSharedPreferencesに保存
                SharedPreferencesManager.SaveHopeType(this.ApplicationContext, stage);
                //このダイアログを一回表示したこと
                SharedPreferencesManager.SaveIsStageSettingDialogBeShown(this.ApplicationContext, true);
                // A null json skips the period-data save entirely and goes straight to
                // OnDismissAction.
                string json = Intent.GetStringExtra(InitData);
                if (json != null)
                {
                    // The DTO decides which save path runs. A positive Cycle saves the most recent
                    // date as a string plus the cycle length; otherwise the two period dates are
                    // saved. Both paths then clear the notify flags and schedule the forecast
                    // notification if needed.
                    FirstFlowInitDto dto = JsonConverter.DeserializeToObejct<FirstFlowInitDto>(json);
                    //前にIntentから取ったデータで生理日、周期をDBとSharedPreferencesに保存
                    //妊娠中ユーザーの場合、toCycleの方をnullで渡す
                    if (dto.Cycle > 0)
                    {
                        try
                        {
                            new InitialBootFacade().SaveMensAndCycle(DateUtils.StringFromDate(dto.RecentMenstruationDate), dto.Cycle.ToString());
                            // リンク状態通知用フラグの初期化
                            new HabituationFacade(new ValneVikInfoDao(this.ApplicationContext)).ClearAllNotifyFlag();
                            // 通知トレイの起動が必要であれば起動
                            CustomAlarmManager.ScheduleForecastNotificationIfNeeded(this.ApplicationContext);
                        }
                        catch (SQLite.SQLiteException)
                        {
                            // Returning here skips OnDismissAction, so the screen stays open. The
                            // hope type and the dialog-shown flag were already written above and
                            // remain saved.
                            ShowDialog(NoMemoryAlertId);
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Reached when Cycle is not positive. The two dates are passed as the
                            // DTO's own date values, not in the string form used in the other
                            // branch.
                            new InitialBootFacade().SaveTwoMenstruationPeriod(dto.RecentMenstruationDate, dto.PastTwiceMenstruationDate);
                            // リンク状態通知用フラグの初期化
                            new HabituationFacade(new ValneVikInfoDao(this.ApplicationContext)).ClearAllNotifyFlag();
                            // 通知トレイの起動が必要であれば起動
                            CustomAlarmManager.ScheduleForecastNotificationIfNeeded(this.ApplicationContext);
                        }
                        catch (SQLite.SQLiteException)
                        {
                            ShowDialog(NoMemoryAlertId);
                            return;
                        }
                    }
                }

                //ホームに移動
                OnDismissAction();
            };
            // Confirm does not run the handler directly. SendHopeType receives the selected stage
            // and a callback, and saving and navigation happen only when that callback runs.
            confirmButton.Click += (a, b) => SendHopeType(stage, () => confirm(a, b));

            // InitLayout has just hidden all three images, so this condition holds on every create
            // and confirm always starts disabled.
            if (this.birthControlImageView.Visibility == ViewStates.Gone
                && this.pregnanceImageView.Visibility == ViewStates.Gone
                && this.duringPregnanceImageView.Visibility == ViewStates.Gone)
            {
                this.confirmButton.Enabled = false;
            }
        }

        //Touch対象のLayoutを初期化
        private void InitLayout()
        {
            birthControlLayout = FindViewById<LinearLayout>(Resource.Id.birth_control_layout);
            //妊娠したいLayoutを取得
            pregnanceLayout = FindViewById<LinearLayout>(Resource.Id.pregnance_layout);
            //妊娠中Layoutを取得
            duringPregnanceLayout = FindViewById<LinearLayout>(Resource.Id.during_pregnance_layout);
            //避妊中ImageViewを取得
            birthControlImageView = FindViewById<ImageView>(Resource.Id.birth_control_imageview);
            // The disabled-confirm check at the end of OnCreate relies on every check image
            // starting out gone.
            birthControlImageView.Visibility = ViewStates.Gone;
            //妊娠したいImageViewを取得
            pregnanceImageView = FindViewById<ImageView>(Resource.Id.pregnance_imageview);
            pregnanceImageView.Visibility = ViewStates.Gone;
            //妊娠中ImageViewを取得 
            duringPregnanceImageView = FindViewById<ImageView>(Resource.Id.during_pregnance_imageview);
            duringPregnanceImageView.Visibility = ViewStates.Gone;
            //確定ボタンを取得
            confirmButton = FindViewById<Button>(Resource.Id.ok);
        }

        //「戻る」ボタンをクリックして
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            //actionbar の OptionMenu を選択したときのイベント処理
            bool ret = true;
            // Only the action-bar home icon is handled, and it closes this screen without saving
            // anything. Every item, handled or not, returns true.
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home: //左上がタップされたら
                    Finish();  //Activityを破棄する(メモリを開放する)                                 
                    ret = true;
                    break;
            }

            return ret;
        }

        //確定ボタンをクリックして
        private void OnDismissAction()
        {
            // Goes back to SplashActivity. ClearTop removes the activities stacked above an
            // existing SplashActivity, which closes this flow. The extra depends on the saved
            // initial-boot flag and tells the splash screen which shortcut to take.
            Intent intent = new Intent(this, typeof(SplashActivity));
            if (SharedPreferencesManager.GetInitialBoot(this))
            {
                intent.PutExtra("moveFastToHome", true);
            }
            else
            {
                intent.PutExtra("moveFastToHomeWithoutStartup", true);
            }

            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }
    }
}
