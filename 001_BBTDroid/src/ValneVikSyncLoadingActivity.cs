/*
 * Runs one cloud data sync job chosen by a loading type that arrives as an int intent extra, shows
 * its progress as a bar and a percentage, and loops an icon animation while it runs. OnCreate
 * reads the type, caches the icons and calls StartSyncProcess. That method runs
 * CommunicateWithValneVikByLoadingType as a background task, which reports progress back to the UI
 * thread. A continuation on the UI thread then either handles the error through dialogs and
 * retries, or picks the next screen by loading type. The animation starts only once window focus
 * gives the image view a size, redraws a shared bitmap every 600 ms and stops when OnDestroy
 * cancels it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// Orientation is fixed to portrait, and orientation and keyboard-hidden changes are declared
    /// as handled, so on Android those changes do not recreate the activity and do not restart the
    /// sync task.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class ValneVikSyncLoadingActivity : BaseActivity
    {
        #region "定数"

        /// <summary>
        /// These ids go to ShowDialog as ints and are cast back in OnCreateDialog. ErrorDataSync,
        /// ErrorMensSync and ErrorDataRepair read a result code from the Bundle under
        /// DialogArgsKey, so they must be shown with one.
        /// </summary>
        private enum DialogId
        {
            FinishDataSync              = 20000,
            ErrorDataSync               = 20001,
            ErrorMensIsNotLatest        = 200022,
            ErrorMensSync               = 200023,
            ErrorDataRepair             = 200024,
        }

        /// <summary>
        /// The order matters: MakeIntent stores the value as an int extra, and OnCreate falls back
        /// to 0, GetFromValneVik, when the extra is missing.
        /// </summary>
        public enum LoadingType
        {
            GetFromValneVik,
            SendToValneVik,
            MergeData,
            CheckData,
        }

        /// <summary>
        /// MakeIntent writes this key and OnCreate reads it.
        /// </summary>
        private static readonly string IntentExtraLoadingType = "loadingType";

        #endregion

        #region "画面遷移"

        /// <summary>
        /// Callers start this screen through this method, so the loading type always travels as the
        /// int form of the enum.
        /// </summary>
        public static Intent MakeIntent(Context context, LoadingType loadingType)
        {
            Intent intent = new Intent(context, typeof(ValneVikSyncLoadingActivity));
            intent.PutExtra(IntentExtraLoadingType, (int)loadingType);
            return intent;
        }
        #endregion

        #region "メンバ変数"

        /// <summary>
        /// DoProcessWhenError and ReloadDataWhenError store a ValneVikExecuteResult under this key,
        /// and OnCreateDialog reads it back.
        /// </summary>
        private const string DialogArgsKey = "DialogArgs";
        /// <summary>
        /// This is set by a GetFromValneVik run after a logout. MakeNextActivityIntent reads it
        /// once and clears it, so it sends only one navigation to SplashActivity.
        /// </summary>
        private bool IsShouldBeRedirectedToHome;

        /// <summary>
        /// Created in OnCreate with a DAO on the application context. Every sync, check and repair
        /// call goes through it, mostly from background tasks.
        /// </summary>
        private ValneVikFacade facade;
        /// <summary>
        /// Only the GetFromValneVik and SendToValneVik success path assigns this, and it reads the
        /// value just before the preference is reset to None. Other loading types leave it at its
        /// default value, so MakeNextActivityIntent takes its default branch for them.
        /// </summary>
        private ValneVikInitFlowType valneVikFlowType;
        private LoadingType loadingType;
        /// <summary>
        /// OnDestroy sets this, and OnCreateDialog then returns null, so continuations that finish
        /// after the screen is gone build no dialog.
        /// </summary>
        private bool isInValidActivity;

        /// <summary>
        /// Maps drawable resource ids to their bitmaps. InitIconCache fills it and drawToSurface
        /// looks icons up by id on every frame, so each id used there must be added first.
        /// </summary>
        private Dictionary<int, Bitmap> iconCache = new Dictionary<int, Bitmap>();

        private ProgressBar progressBar;
        private TextView progressTextView;
        private ImageView imageView;
        /// <summary>
        /// These hold the image view size taken on window focus and stay 0 until the first focus. A
        /// change in either one triggers StartFlipAnimation.
        /// </summary>
        private int height;
        private int width;

        /// <summary>
        /// This is the off-screen bitmap that the animation loop draws into and the image view
        /// shows. OnDestroy disposes it.
        /// </summary>
        private Bitmap surfaceBitmap;

        /// <summary>
        /// drawToSurface reassigns these on every frame to pick the left and right icons for the
        /// current animation step.
        /// </summary>
        private Bitmap linkBitmap;
        private Bitmap phoneBitmap;

        /// <summary>
        /// This is the animation step. It wraps at 6 for GetFromValneVik and SendToValneVik and at
        /// 8 for the other types, and only the animation task advances it.
        /// </summary>
        private int currentFrame;

        /// <summary>
        /// A null value means no animation loop is running. The loop sets this back to null itself
        /// once it sees cancellation.
        /// </summary>
        private Task flipAnimTask;
        private CancellationTokenSource flipAnimTaskCanceler;

        /// <summary>
        /// Only CancelLoading touches this, setting it to null.
        /// </summary>
        private Task progressTask;
        /// <summary>
        /// StartSyncProcess starts a run only while this is null. CancelLoading clears it so that a
        /// retry can start a new run.
        /// </summary>
        private Task actualTask;

        #endregion

        /// <summary>
        /// The facade and loadingType must be set before GetDescByLoadingType and StartSyncProcess
        /// read them. The progress views must be found before the first SetLoadingPercent call.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.ValneVikSyncLoadingLayout);
            ActionBar.SetCustomView(Resource.Layout.ActionBarTitleLayout);
            ActionBar.SetDisplayShowCustomEnabled(true);

            facade = new ValneVikFacade(new ValneVikInfoDao(this.ApplicationContext));
            // A missing extra yields 0, which is GetFromValneVik.
            loadingType = (LoadingType)Intent.GetIntExtra((IntentExtraLoadingType), 0);

            string descByLoadingType = GetDescByLoadingType();
            FindViewById<TextView>(Resource.Id.logininfo_descriptionTextView).Text = descByLoadingType;

            imageView = FindViewById<ImageView>(Resource.Id.logininfo_imageView);
            imageView.SetBackgroundColor(Color.Transparent);

            progressBar = FindViewById<ProgressBar>(Resource.Id.logininfo_progressBar);
            progressTextView = FindViewById<TextView>(Resource.Id.logininfo_textView);

            // The icons are cached here, before the first window focus can start the animation
            // that reads them.
            InitIconCache();

            // The sync starts at once, while the animation waits for OnWindowFocusChanged.
            StartSyncProcess();
        }

        /// <summary>
        /// 戻るボタンをクリックしたときの処理
        /// </summary>
        /// <remarks>
        /// 何もしない
        /// </remarks>
        public override void OnBackPressed()
        {
            // 戻るボタンが機能しない様にオーバーライドする
        }

        /// <summary>
        /// 同期開始処理
        /// </summary>
        private void StartSyncProcess()
        {
            // SetLoadingPercent changes views, so even this first reset goes through
            // RunOnUiThread.
            RunOnUiThread(() => { SetLoadingPercent(0); });

            // annotation : Local or ValneVik各種データ取得結果
            // annotation : メンスデータチェック処理用イベント変数
            bool isExistDataInValneVik = false;
            // The lambda captures these locals and passes them by ref, so the background call's
            // writes land in the closure. The continuation reads them only after that task has
            // completed.
            bool isExistDataInLocal = false;
            // DateTime.Today is the date that comes through when neither side has data, so the
            // next screen then gets that day at 00:00.
            DateTime lastModifiedDataTime = DateTime.Today; // init
            // Only one sync run is started at a time. A later call does nothing until
            // CancelLoading clears actualTask.
            if (actualTask == null)
            {
                // The network and database work runs as a task so the UI thread stays free to show
                // progress.
                actualTask = Task.Factory.StartNew<ValneVikExecuteResult>(() =>
                {
                    var result = CommunicateWithValneVikByLoadingType(ref isExistDataInValneVik, ref isExistDataInLocal, ref lastModifiedDataTime);
                    return result;
                })
                .ContinueWith((task) =>
                {
                    // The continuation runs off the UI thread, so all result handling, dialogs and
                    // navigation are sent back to it.
                    RunOnUiThread(() =>
                    {
                        // The bar is set to 100 whatever the result was.
                        SetLoadingPercent(100);
                        // A failed result goes to DoProcessWhenError and skips both notification
                        // scheduling and the per-type follow-up.
                        if (!ValneVikResultHandler.IsSuccess(task.Result))
                        {
                            DoProcessWhenError(task.Result);
                        }
                        else
                        {
                            // A CheckData run does not schedule forecast notifications here.
                            if (loadingType != LoadingType.CheckData)
                            {
                                // 予報通知のスケジュール設定
                                // 内部で端末のアラーム設定がOFFになったらスケジュール cancelを行うので、ここで処理
                                CustomAlarmManager.ScheduleForecastNotificationIfNeeded(ApplicationContext);
                            }
                            // The values written by the background call through ref are passed on
                            // to choose the next screen.
                            DoProcessByTypeAfterCommunicateValneVik(isExistDataInValneVik, isExistDataInLocal, lastModifiedDataTime);
                        }
                    });
                });
            };
        }

        /// <summary>
        /// LoadingTypeに応じて通信し
        /// 同期処理を行う
        /// </summary>
        private ValneVikExecuteResult CommunicateWithValneVikByLoadingType(ref bool isExistDataInValneVik, ref bool isExistDataInLocal, ref DateTime latestLastModifiedDate)
        {
            // This value is returned unchanged for a loading type that no case matches.
            // DoProcessWhenError then offers a retry for it, because UnknownError is one of the
            // retryable codes.
            var result = ValneVikExecuteResult.UnknownError;

            // The network state is read once and passed to every facade call of this run.
            var isValidNetStatus = NetworkInfoManager.IsValidNetworkStatus(this.ApplicationContext);

            // The facade calls these savers when it receives profile data, and they write that
            // data to shared preferences.
            Action<ProfileDto> saveBBTProfile = (dto) =>
            {
                SharedPreferencesManager.SaveProfileData(this.ApplicationContext, dto);
            };

            Action<CustomProfileDto> saveCustomProfile = (dto) =>
            {
                SharedPreferencesManager.SaveCustomProfileData(this.ApplicationContext, dto);
            };

            // The facade reports progress from the background thread, so each percentage is sent
            // to the UI thread.
            Action<int> progressEvent = (percent) =>
            {
                RunOnUiThread(() =>
                {
                    SetLoadingPercent(percent);
                });
            };

            switch (loadingType)
            {
                case LoadingType.GetFromValneVik:  // 初回インストールで正常起動時
                    // After a logout, both flags are cleared and the facade's stored last-modified
                    // date is reset before SyncData runs. IsShouldBeRedirectedToHome then sends
                    // the next navigation to SplashActivity.
                    if (SharedPreferencesManager.GetUserLogoutFlag(this))
                    {
                        SharedPreferencesManager.SaveUserLogoutFlag(this, false);
                        SharedPreferencesManager.SaveInvalidClientTokenFlag(this, false);
                        facade.ResetLastModifiedDate();
                        IsShouldBeRedirectedToHome = true;
                    }
                    result = facade.SyncData(isValidNetStatus, saveBBTProfile, saveCustomProfile, progressEvent);
                    break;
                case LoadingType.SendToValneVik:  // 新規OS旧アプリ起動時
                    result = facade.SaveAllLocalDataToValneVik(isValidNetStatus, saveBBTProfile, saveCustomProfile, progressEvent);
                    break;
                case LoadingType.MergeData:  // マージ処理起動時
                    // SyncData runs only after a successful merge, and it gets a null progress
                    // callback. The bar therefore stays at the merge's last value until the
                    // continuation sets 100.
                    result = facade.MergeAllDataToValneVik(isValidNetStatus, progressEvent);
                    if (ValneVikResultHandler.IsSuccess(result))
                    {
                        result = facade.SyncData(isValidNetStatus, saveBBTProfile, saveCustomProfile, null);
                    }
                    break;
                // CheckData reports fixed steps of 25, 50, 75 and 100 instead of facade progress.
                case LoadingType.CheckData:
                    // ValneVik上のDL有無確認
                    isExistDataInValneVik = this.facade.AnyDataIsExistsInValneVik(isValidNetStatus, out result);

                    RunOnUiThread(() => { SetLoadingPercent(25); });

                    // ローカル上の各種データ存在有無確認
                    if (!SharedPreferencesManager.GetInitialBoot(this.ApplicationContext))
                    {
                        // On initial boot the local check is skipped, so isExistDataInLocal stays
                        // false and only cloud data can steer the next screen.
                        isExistDataInLocal = this.facade.AnyDataIsExistsInLocal();
                    }
                    RunOnUiThread(() => { SetLoadingPercent(50); });

                    // only annotation : メンスデータがローカル、クラウド上で存在する場合
                    if (isExistDataInValneVik && isExistDataInLocal)
                    {
                        // データを同期する
                        result = this.facade.SynchronizeWithValneVikData(isValidNetStatus);
                    }
                    else if (isExistDataInValneVik)
                    {
                        // only annotation : メンスデータ(クラウド上)の最新更新日時を取得する
                        latestLastModifiedDate = this.facade.GetLatestLastModifiedDateFromValneVik(isValidNetStatus, out result);
                    }
                    else if (isExistDataInLocal)
                    {
                        // only annotation : メンスデータ(ローカル上)の最新更新日時を取得する
                        latestLastModifiedDate = this.facade.GetLatestLastModifiedDateFromLocal();
                    }

                    // At this point result comes from SynchronizeWithValneVikData when both sides
                    // have data, or from GetLatestLastModifiedDateFromValneVik when only the cloud
                    // has it. Otherwise it is still the outcome of AnyDataIsExistsInValneVik.
                    RunOnUiThread(() => { SetLoadingPercent(75); });

                    // DLプロフィールデータ(名前・誕生日・希望区分)をローカルに保存
                    if (ValneVikResultHandler.IsSuccess(result))
                    {
                        // The profile is synced only after the earlier steps succeeded. Its result
                        // replaces result, and it uses the hope type stored in preferences.
                        var selectedHopeType = SharedPreferencesManager.GetHopeType(this.ApplicationContext);

                        Action<ProfileDto> savePrifileData = (dto) =>
                        {
                            SharedPreferencesManager.SaveProfileData(this.ApplicationContext, dto);
                        };
                        result = facade.SyncAndSaveProfileData(isValidNetStatus, selectedHopeType, savePrifileData);
                    }

                    // The continuation sets 100 again after this.
                    RunOnUiThread(() => { SetLoadingPercent(100); });

                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// This runs on the UI thread and only after a successful result.
        /// </summary>
        private void DoProcessByTypeAfterCommunicateValneVik(bool isExistDataInValneVik, bool isExistDataInLocal, DateTime latestLastModifiedDate)
        {
            switch (loadingType)
            {
                case LoadingType.GetFromValneVik:
                case LoadingType.SendToValneVik:

                    // The analytics screen name depends on the direction: SendToValneVik has app
                    // data but no cloud data, and GetFromValneVik is the reverse.
                    var menuName = loadingType == LoadingType.SendToValneVik ? "チュートリアル_利用データ確認_Link無アプリ有_完了" : "チュートリアル_利用データ確認_Link有アプリ無_完了";
                    // The screen name is recorded under the activity's simple class name.
                    GAManager.GetInstance(this).TrackingView(menuName, this.Class.SimpleName);

                    // The flow type is read before the next line clears it. MakeNextActivityIntent
                    // needs it later, when the finish dialog is confirmed.
                    valneVikFlowType = SharedPreferencesManager.GetValneVikInitFlowType(this.ApplicationContext);

                    // ValneVikInit Flowの Type 値を削除
                    SharedPreferencesManager.SaveValneVikInitFlowType(ApplicationContext, ValneVikInitFlowType.None);

                    // ValneVikデータのマージが完了した旨をSharedPreferenceに保存する
                    SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(ApplicationContext, true);

                    // 初回起動完了フラグを更新
                    if (SharedPreferencesManager.GetInitialBoot(ApplicationContext))
                    {
                        // The initial-boot flag is cleared and the time recorded only on the first
                        // completed run, so a later run keeps the first recorded time.
                        SharedPreferencesManager.SaveInitialBoot(ApplicationContext, false);
                        SharedPreferencesManager.SaveInitialBootTime(ApplicationContext, System.DateTime.Now);
                    }

                    // ValneVik認証エラーログアウトフラグをオフする
                    if (SharedPreferencesManager.GetUserAuthErrorLogoutFlag(ApplicationContext))
                    {
                        // The auth-error logout flag is cleared only when it was set.
                        SharedPreferencesManager.SaveUserAuthErrorLogoutFlag(ApplicationContext, false);
                    }

                    // The run ends by showing the finish dialog, and navigation continues from
                    // there.
                    this.ShowDialog((int)DialogId.FinishDataSync);
                    break;
                case LoadingType.CheckData:
                    this.DoProcessDataCheck(isExistDataInValneVik, isExistDataInLocal, latestLastModifiedDate);
                    break;
                case LoadingType.MergeData:
                    // MergeData moves on at once without the finish dialog. valneVikFlowType is
                    // unset on this path, so the next screen comes from MakeNextActivityIntent's
                    // default branch.
                    this.FinishMergeFlowProcess();

                    Intent intent = this.MakeNextActivityIntent();
                    this.StartActivity(intent);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// LoadingType = CheckDataの際の処理
        /// </summary>
        /// <param name="isExistDataInValneVik">ValneVikにデータが存在するか</param>
        /// <param name="isExistDataInLocal">本アプリにデータが存在するか</param>
        /// <param name="latestLastModifiedDate">データの最終更新日時</param>
        private void DoProcessDataCheck(bool isExistDataInValneVik, bool isExistDataInLocal, DateTime latestLastModifiedDate)
        {
            // The branches are checked in order: initial boot first, then data on both sides, then
            // data on one side, then no data anywhere.
            Intent intent;

            /* only annotation : ValneVikとの同期チェック
             * ⇒ 遷移先 : ValneVikCheckDataActivity
             * チュートリアル未完了下の状態でのアンインストールでローカルにデータが存在しなくなるため、前者の確認を優先して実施する必要あり
             */
            if (SharedPreferencesManager.GetInitialBoot(ApplicationContext))
            {
                // The initial-boot branch wins even when only local data would exist. Its date
                // goes as text in yyyy/MM/dd HH:mm form, so DateTime.Today arrives with 00:00 as
                // the time.
                intent = new Intent(this, typeof(ValneVikCheckDataActivity));
                intent.PutExtra("FetchDataFromValneVik", isExistDataInValneVik);
                intent.PutExtra("FetchLastModifiedDate", latestLastModifiedDate.ToString("yyyy/MM/dd HH:mm"));
                StartActivity(intent);
            }
            /* only annotation : 機種変更後のValneVikの同期チェック
             * ⇒ 遷移先 : ValneVikMergeDataActivity
             * */
            else if (isExistDataInLocal && isExistDataInValneVik)
            {
                // When both sides have data, the merge screen opens if either the local
                // menstruation records or their master data are non-empty. Otherwise the no-data
                // merge screen opens for that type.
                bool isExistMenstruation = this.facade.GetLocalDataBy(ValneVikMergeDataType.Menstruation).Count != 0;
                bool isExistMenstruationMaster = this.facade.GetLocalMasterDataBy(ValneVikMergeDataType.Menstruation).Count != 0;
                if (isExistMenstruation || isExistMenstruationMaster)
                {
                    intent = new Intent(this, typeof(ValneVikMergeMenstruationActivity));
                }
                else
                {
                    intent = ValneVikMergeNoDataActivity.MakeIntent(this, ValneVikMergeDataType.Menstruation);
                }
                StartActivity(intent);
            }
            else if (isExistDataInLocal || isExistDataInValneVik)
            {
                // Exactly one side has data here. The flag tells the check screen whether that
                // side is the cloud.
                intent = ValneVikCheckDataActivity.MakeIntent(this, isExistDataInValneVik, latestLastModifiedDate.ToString("yyyy/MM/dd HH:mm"));
                StartActivity(intent);
            }
            /*
             * ⇒ 遷移先 : 機種変更やアンインストール前後に限らない通常起動時のActivity
             * */
            else
            {
                // With no data on either side, navigation goes to the normal next screen.
                intent = MakeNextActivityIntent();
                StartActivity(intent);
            }
        }

        /// <summary>
        /// ダイアログ生成処理
        /// </summary>
        /// <param name="id">ダイアログId</param>
        /// <returns>生成したダイアログのインスタンス</returns>
        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            // Once OnDestroy has run, no dialog is built.
            if (isInValidActivity)
            {
                return null;
            }

            Dialog dialog = null;
            DialogId dialogId = (DialogId)id;
            switch (dialogId)
            {
                case DialogId.FinishDataSync:
                    // The dialog cannot be cancelled, so the positive button is the only way on.
                    // It sets the home-screen flag and then navigates.
                    var finishDialog = new CustomDialog(this)
                    {
                        Text = GetString(Resource.String.msg_login_info6),
                        PositiveText = GetString(Resource.String.str_2),
                    };
                    finishDialog.ClickPositive += (object sender, EventArgs e) =>
                    {
                        // 妊娠パターン通知を表示対象とするフラグを立てておく
                        var application = Application as BbtApplication;
                        // This assumes the Application object is a BbtApplication. With any other
                        // type the as cast gives null and this assignment throws.
                        application.shouldCheckPregnancyPromptingInHome = true;

                        Intent intent = this.MakeNextActivityIntent();
                        this.StartActivity(intent);
                    };
                    finishDialog.SetCancelable(false);
                    dialog = finishDialog;
                    break;
                // ValneVikからのデータ取得失敗
                case DialogId.ErrorDataSync:
                    // The dialog args always carry the ValneVikExecuteResult as an int under
                    // DialogArgsKey. This case would throw if args were null.
                    var executeResult = (ValneVikExecuteResult)(args.GetInt(DialogArgsKey));
                    var errorDialog = this.MakeErroDialog(executeResult);
                    errorDialog.ClickNegative += (object s, EventArgs e) =>
                    {
                        Finish();
                    };
                    // Only maintenance and unknown errors offer a retry. Other codes show only the
                    // abort button, which finishes the activity.
                    if (executeResult == ValneVikExecuteResult.ServerIsUnderMaintenance ||
                        executeResult == ValneVikExecuteResult.UnknownError)
                    {
                        errorDialog.PositiveText = GetString(Resource.String.btn_retry);
                        errorDialog.ClickPositive += (object s, EventArgs e) =>
                        {
                            // RemoveDialog drops the managed dialog cached under this id, so the
                            // next ShowDialog builds a new one with new args instead of reusing
                            // this one.
                            RemoveDialog(id);
                            // Clearing actualTask lets the StartSyncProcess guard start a full new
                            // run.
                            CancelLoading();
                            this.StartSyncProcess();
                        };
                    }

                    dialog = errorDialog;
                    break;
                // ReloadDataWhenError shows this after a successful resync. It needs no args and
                // offers only abort, which finishes the activity.
                case DialogId.ErrorMensIsNotLatest:
                    var syncErrorDialog = this.MakeErroDialog(ValneVikExecuteResult.LocalDataIsNotLatest);
                    syncErrorDialog.ClickNegative += (object s, EventArgs e) =>
                    {
                        this.RemoveDialog(id);
                        this.Finish();
                    };
                    dialog = syncErrorDialog;
                    break;
                // 初期起動時のValneVik競合処理でのエラー発生時に出力されるダイアログ
                case DialogId.ErrorMensSync:
                    // Like ErrorDataSync, this reads the result code from args, so it must be
                    // shown with a Bundle.
                    var syncExecuteResult = (ValneVikExecuteResult)(args.GetInt(DialogArgsKey));
                    var syncErrorMensDialog = this.MakeErroDialog(syncExecuteResult);
                    syncErrorMensDialog.ClickNegative += (object s, EventArgs e) =>
                    {
                        Finish();
                    };
                    syncErrorMensDialog.PositiveText = GetString(Resource.String.btn_retry);
                    syncErrorMensDialog.ClickPositive += (object s, EventArgs e) =>
                    {
                        this.RemoveDialog(id);
                        // Retrying here repeats only SynchronizeWithValneVikData, not the whole
                        // loading type.
                        this.ReloadDataWhenError();
                    };
                    dialog = syncErrorMensDialog;
                    break;
                // データ破損時に出力されるダイアログ(サーバーへの通信失敗 & 取得データが正常な場合のみ)
                case DialogId.ErrorDataRepair:
                    // The title and message come from the repair check's result, and the only
                    // button finishes the activity.
                    var repairResult = (ValneVikExecuteResult)(args.GetInt(DialogArgsKey));
                    var repairErrorDialog = new CustomDialog(this)
                    {
                        Title = ValneVikResultHandler.GetDialogTitleForDataRepair(repairResult),
                        Text = ValneVikResultHandler.GetDialogMessageForDataRepair(repairResult),
                        NegativeText = GetString(Resource.String.btn_finish),
                    };
                    repairErrorDialog.ClickNegative += (a, b) =>
                    {
                        Finish();
                    };
                    dialog = repairErrorDialog;
                    break;
                default:
                    // Ids not listed above go to the base implementation.
                    dialog = base.OnCreateDialog(id, args);
                    break;
            }

            return dialog;
        }

        /// <summary>
        /// This builds the shared error dialog: title and message from the result handler, an abort
        /// button, and no cancelling. Callers add their own button handlers.
        /// </summary>
        private CustomDialog MakeErroDialog(ValneVikExecuteResult executeResult)
        {
            var errorDialog = new CustomDialog(this)
            {
                Title = ValneVikResultHandler.GetDialogTitleForValneVikInitFlow(executeResult),
                Text = ValneVikResultHandler.GetDialogMessageForValneVikInitFlow(executeResult),
                NegativeText = GetString(Resource.String.btn_abort)
            };
            errorDialog.SetCancelable(false);
            return errorDialog;
        }

        /// <summary>
        /// The checks run in a fixed order: unauthorized codes, then the repair check, then the
        /// LocalDataIsNotLatest resync, and then the generic error dialog.
        /// </summary>
        private void DoProcessWhenError(ValneVikExecuteResult result)
        {
            // These two result codes go to the unauthorized dialog before any repair check. The
            // first flag is true only for UnauthorizedC003.
            if (result == ValneVikExecuteResult.UnauthorizedC003 ||
                result == ValneVikExecuteResult.UnauthorizedOther)
            {
                var dialogFragment = new UnauthorizedDialogFragment();
                // The flag passed is true only for UnauthorizedC003.
                dialogFragment.Show(this, result == ValneVikExecuteResult.UnauthorizedC003, true, true);
                return;
            }

            ValneVikExecuteResult repairResult;
            // The repair check runs on the UI thread here, because this method is called from the
            // continuation's RunOnUiThread.
            bool isNeedRepair = this.facade.IsNeedMenstruationDataRepair(out repairResult);

            // When the repair check itself fails, its result is shown and the original error is
            // not.
            if (!ValneVikResultHandler.IsSuccess(repairResult))
            {
                var errorBundle = new Bundle();
                errorBundle.PutInt(DialogArgsKey, (int)repairResult);
                ShowDialog((int)DialogId.ErrorDataRepair, errorBundle);
                return;
            }

            if (isNeedRepair)
            {
                StartDataRepairFlow();
                return;
            }
            else if (result == ValneVikExecuteResult.LocalDataIsNotLatest)
            {
                // LocalDataIsNotLatest does not show a dialog first. It starts a background resync
                // whose outcome picks the dialog.
                this.ReloadDataWhenError();
            }
            else
            {
                var errorBundle = new Bundle();
                errorBundle.PutInt(DialogArgsKey, (int)result);
                ShowDialog((int)DialogId.ErrorDataSync, errorBundle);
                return;
            }
        }

        /// <summary>
        /// ValneVikからの取得処理が失敗した場合にデータ修復を行うFlowを開始
        /// </summary>
        private void StartDataRepairFlow()
        {
            Intent intent;
            // The repair flow goes on in ValneVikAboutUseActivity, and this activity stays on the
            // stack.
            intent = ValneVikAboutUseActivity.MakeDataRepairIntent(this);
            StartActivity(intent);
        }

        /// <summary>
        /// ValneVikからの取得処理が失敗した場合に再度リトライを行う
        /// </summary>
        private void ReloadDataWhenError()
        {
            // Only SynchronizeWithValneVikData runs, with the network state read again. A success
            // shows ErrorMensIsNotLatest, unauthorized codes show the fragment, and any other code
            // shows ErrorMensSync, whose retry comes back here.
            Task.Factory.StartNew<ValneVikExecuteResult>(() =>
            {
                return this.facade.SynchronizeWithValneVikData(NetworkInfoManager.IsValidNetworkStatus(this.ApplicationContext));
            }).ContinueWith((result) =>
            {
                RunOnUiThread(() =>
                {
                    var ret = result.Result;
                    if (ValneVikResultHandler.IsSuccess(ret))
                    {
                        ShowDialog((int)DialogId.ErrorMensIsNotLatest, null);
                    }
                    else if (ret == ValneVikExecuteResult.UnauthorizedC003 ||
                        ret == ValneVikExecuteResult.UnauthorizedOther)
                    {
                        var dialogFragment = new UnauthorizedDialogFragment();
                        dialogFragment.Show(this, ret == ValneVikExecuteResult.UnauthorizedC003, true, true);
                    }
                    else
                    {
                        var repairBundle = new Bundle();
                        repairBundle.PutInt(DialogArgsKey, (int)ret);
                        ShowDialog((int)DialogId.ErrorMensSync, repairBundle);
                    }
                });
            });
        }

        /// <summary>
        /// This makes the same preference updates as the GetFromValneVik and SendToValneVik path,
        /// except that it clears initial boot unconditionally and records no boot time.
        /// </summary>
        private void FinishMergeFlowProcess()
        {
            // 初回起動完了フラグを更新
            SharedPreferencesManager.SaveInitialBoot(this.ApplicationContext, false);

            // ValneVikデータのマージが完了した旨をSharedPreferenceに保存する
            SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(this.ApplicationContext, true);

            // 予報通知のスケジュール設定
            // 内部で端末のアラーム設定がOFFになったらスケジュール cancelを行うので、ここで処理
            CustomAlarmManager.ScheduleForecastNotificationIfNeeded(this.ApplicationContext);
        }

        /// <summary>
        /// 同期フローの次の画面に遷移するIntentを作成する
        /// </summary>
        private Intent MakeNextActivityIntent()
        {
            // The two flow types always lead to SplashActivity. Otherwise a pending logout
            // redirect wins, then the first activity whose static IsValidActivity is true in the
            // order listed, with SplashActivity as the last fallback.
            Intent intent = null;
            switch (valneVikFlowType)
            {
                case ValneVikInitFlowType.NewAndUpdatLogineUser:
                case ValneVikInitFlowType.NewAndUpdatRegistereUser:
                    // The flag is cleared here too, so it cannot redirect a later navigation.
                    IsShouldBeRedirectedToHome = false; // フラグ初期化
                    intent = new Intent(this, typeof(SplashActivity));
                    // ClearTop brings an existing SplashActivity instance forward and removes the
                    // activities above it.
                    intent.SetFlags(ActivityFlags.ClearTop);
                    intent.PutExtra("moveFastToHomeWithoutStartup", true);
                    break;
                default:
                    if (IsShouldBeRedirectedToHome)
                    {
                        IsShouldBeRedirectedToHome = false;
                        intent = new Intent(this, typeof(SplashActivity));
                        intent.SetFlags(ActivityFlags.ClearTop);
                        intent.PutExtra("moveFastToHomeWithoutStartup", true);
                    }
                    else if (SettingActivity.IsValidActivity)
                    {
                        intent = new Intent(this, typeof(SettingActivity));
                        intent.SetFlags(ActivityFlags.ClearTop);
                    }
                    else if (RecordActivity.IsValidActivity)
                    {
                        intent = new Intent(this, typeof(RecordActivity));
                        intent.SetFlags(ActivityFlags.ClearTop);
                    }
                    else if (MedicoActivity.IsValidActivity)
                    {
                        intent = new Intent(this, typeof(MedicoActivity));
                        intent.SetFlags(ActivityFlags.ClearTop);
                    }
                    else if (ColumnWebViewActivity.IsValidActivity)
                    {
                        intent = new Intent(this, typeof(ColumnWebViewActivity));
                        intent.SetFlags(ActivityFlags.ClearTop);
                        // The target receives a FromPage extra.
                        intent.PutExtra("FromPage", "DFP");
                    }
                    else if (ClinicSearchActivity.IsValidActivity)
                    {
                        intent = new Intent(this, typeof(ClinicSearchActivity));
                        intent.SetFlags(ActivityFlags.ClearTop);
                    }
                    else if (LocalGovAreaActivity.IsValidActivity)
                    {
                        intent = new Intent(this, typeof(LocalGovAreaActivity));
                        intent.SetFlags(ActivityFlags.ClearTop);
                    }
                    else
                    {
                        intent = new Intent(this, typeof(SplashActivity));
                        intent.SetFlags(ActivityFlags.ClearTop);
                        intent.PutExtra("moveFastToHomeWithoutStartup", true);
                    }
                    break;
            }
            return intent;
        }

        /// <summary>
        /// アクティビティの完全終了処理
        /// </summary>
        protected override void OnDestroy()
        {
            // The flag is set first, so continuations still pending cannot create dialogs during
            // or after teardown.
            this.isInValidActivity = true;

            if (flipAnimTaskCanceler != null)
            {
                // The animation loop checks the token once per frame, so it stops on its next pass
                // after the 600 ms sleep.
                flipAnimTaskCanceler.Cancel();
            }

            if(iconCache != null)
            {
                // Clearing only empties the map. The bitmaps came from drawable resources and are
                // not disposed here.
                iconCache.Clear();                
            }

            if (surfaceBitmap != null)
            {
                surfaceBitmap.Dispose();
                surfaceBitmap = null;
            }

            linkBitmap = null;
            phoneBitmap = null;

            base.OnDestroy();
        }

        private string GetDescByLoadingType()
        {
            // An unknown loading type gives an empty description.
            string result = "";
            if (loadingType == LoadingType.GetFromValneVik)
            {
                result = Resources.GetString(Resource.String.msg_login_info);
            }
            else if (loadingType == LoadingType.SendToValneVik)
            {
                result = Resources.GetString(Resource.String.msg_login_info3);
            }
            else if (loadingType == LoadingType.MergeData)
            {
                result = Resources.GetString(Resource.String.msg_login_info4);
            }
            else if (loadingType == LoadingType.CheckData)
            {
                result = Resources.GetString(Resource.String.msg_login_info2);
            }
            return result;
        }

        private void InitIconCache()
        {
            // Dictionary.Add throws on a duplicate key, so the cache is cleared before it is
            // filled again.
            iconCache.Clear();

            iconCache.Add(Resource.Drawable.icon_pmslink_round,                 GetBitmap(Resource.Drawable.icon_pmslink_round));
            iconCache.Add(Resource.Drawable.icon_phone,                         GetBitmap(Resource.Drawable.icon_phone));
            iconCache.Add(Resource.Drawable.logininfo_icon_uplink2,             GetBitmap(Resource.Drawable.logininfo_icon_uplink2));
            iconCache.Add(Resource.Drawable.logininfo_icon_move,                 GetBitmap(Resource.Drawable.logininfo_icon_move));
            iconCache.Add(Resource.Drawable.logininfo_icon_sync2,               GetBitmap(Resource.Drawable.logininfo_icon_sync2));
            iconCache.Add(Resource.Drawable.pmslink_downlink,                   GetBitmap(Resource.Drawable.pmslink_downlink));
            iconCache.Add(Resource.Drawable.ic_link_remote_arrow_pics1,         GetBitmap(Resource.Drawable.ic_link_remote_arrow_pics1));
            iconCache.Add(Resource.Drawable.ic_link_remote_arrow_pics2,         GetBitmap(Resource.Drawable.ic_link_remote_arrow_pics2));
        }

        private Bitmap GetBitmap(int resourceId)
        {
            // Each resource is expected to be a BitmapDrawable. For any other drawable the as cast
            // gives null and reading Bitmap throws.
            return (Resources.GetDrawable(resourceId) as Android.Graphics.Drawables.BitmapDrawable).Bitmap;                
        }
        /// <summary>
        /// ローディング処理のキャンセル
        /// </summary>
        private void CancelLoading()
        {
            // Only the references are dropped. A task that is already running is not stopped, and
            // its continuation still runs.
            if (progressTask != null)
            {
                progressTask = null;
            }

            if (actualTask != null)
            {
                actualTask = null;
            }
        }

        /// <summary>
        /// 表示に使うアニメーション画像の作成と表示処理
        /// </summary>
        private void StartFlipAnimation()
        {
            // Only one loop runs at a time. A call while flipAnimTask is set does nothing and
            // keeps the existing surface bitmap.
            if (flipAnimTask == null)
            {
                // The surface uses the size measured on focus. For example, a 600 by 200 view
                // gives a 600 by 200 ARGB bitmap.
                surfaceBitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);

                flipAnimTaskCanceler = new CancellationTokenSource();
                flipAnimTask = Task.Factory.StartNew(() =>
                {
                    while (true)
                    {
                        // Cancellation is checked only here, at the top of each frame.
                        if (flipAnimTaskCanceler.Token.IsCancellationRequested)
                        {
                            flipAnimTask = null;
                            return;
                        }

                        // Each frame is drawn on the background thread into the same bitmap, and
                        // only SetImageBitmap runs on the UI thread.
                        drawToSurface(new Canvas(surfaceBitmap));

                        RunOnUiThread(() =>
                        {
                            imageView.SetImageBitmap(surfaceBitmap);
                        });


                        // With 600 ms per frame, the 6-step cycle of GetFromValneVik and
                        // SendToValneVik lasts 3.6 s, and the 8-step cycle of the other types
                        // lasts 4.8 s.
                        Thread.Sleep(600);
                    }
                }, flipAnimTaskCanceler.Token);
            }
        }

        /// <summary>
        /// 進捗バーの位置を設定する
        /// </summary>
        /// <param name="percent">進捗率</param>
        private void SetLoadingPercent(int percent)
        {
            // This must run on the UI thread. A value of 25 sets the bar to 25 and the text to
            // "25%".
            progressBar.Progress = percent;
            progressTextView.Text = percent.ToString() + "%";
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
            // The view is only measured after layout, so the first focus is where the real image
            // view size becomes known.
            if (hasFocus)
            {
                var oldHeight = height;
                var oldWidth = width;
                height = imageView.Height;
                width = imageView.Width;
                // The first focus changes the size from 0 and starts the animation. Regaining
                // focus at the same size does nothing.
                if (oldHeight != height || oldWidth != width)
                {
                    StartFlipAnimation();
                }
            }
        }

        /// <summary>
        /// 描画関数
        /// </summary>
        /// <param name="canvas">画像</param>
        private void drawToSurface(Canvas canvas)
        {
            // The whole surface is cleared to transparent, so icons from the last frame do not
            // remain.
            canvas.DrawColor(Color.Transparent, PorterDuff.Mode.Clear);

            Bitmap bitmap;

            // annotation : 初回起動時 or ValneVikへデータを送信する
            if (loadingType == LoadingType.GetFromValneVik || loadingType == LoadingType.SendToValneVik)
            {
                if (loadingType == LoadingType.GetFromValneVik)
                {
                    // For GetFromValneVik the right icon stays fixed, and the left icon switches
                    // to icon_phone only on the last step, frame 5.
                    linkBitmap = iconCache[Resource.Drawable.logininfo_icon_move];
                    phoneBitmap = iconCache[currentFrame == 5 ? Resource.Drawable.icon_phone : Resource.Drawable.icon_pmslink_round];
                }
                else if (loadingType == LoadingType.SendToValneVik)
                {
                    // For SendToValneVik the left icon stays fixed, and the right icon switches to
                    // logininfo_icon_move only on frame 5.
                    linkBitmap = iconCache[currentFrame == 5 ? Resource.Drawable.logininfo_icon_move : Resource.Drawable.logininfo_icon_uplink2];
                    phoneBitmap = iconCache[Resource.Drawable.icon_phone];
                }

                // 電話の描画
                bitmap = phoneBitmap;
                // The phone icon sits at the left edge, centred vertically. For example, a
                // 200-high view and an 80-high icon give y 60.
                canvas.DrawBitmap(bitmap, 0, height / 2 - bitmap.Height / 2, null);

                var marginNum = 4;
                // GetFromValneVik draws the sync arrow and SendToValneVik draws the downlink
                // arrow.
                var arrowBitmap = iconCache[(loadingType == LoadingType.GetFromValneVik ? Resource.Drawable.logininfo_icon_sync2 : Resource.Drawable.pmslink_downlink)];

                // リンクと電話の残り隙間幅を求める
                var spaceWidth = (width - (linkBitmap.Width + phoneBitmap.Width)) / marginNum;

                // 3個目から出力するための調整用横幅
                var initialWidth = (arrowBitmap.Width + arrowBitmap.Width / 2);

                // 矢印の描画
                for (var i = 0; i < marginNum; i++)
                {
                    // Arrow i appears from frame i + 1. Frame 0 shows none, frame 1 shows one, and
                    // frames 4 and 5 show all four.
                    bitmap = (currentFrame >= (1 + i)) ? arrowBitmap : null;
                    if (bitmap != null)
                    {
                        var x = width - linkBitmap.Width - initialWidth;
                        // For GetFromValneVik, arrow i moves leftward from the link side, while
                        // SendToValneVik reverses the order. For example, a 40-wide arrow gives
                        // initialWidth 60 and x values 440, 340, 240 and 140 in the 600-wide
                        // example.
                        x -= spaceWidth * (loadingType == LoadingType.GetFromValneVik ? i : (marginNum - 1 - i));
                        canvas.DrawBitmap(bitmap, x, height / 2 - bitmap.Height / 2, null);
                    }
                }

                bitmap = linkBitmap;
                // The link icon sits at the right edge, centred vertically.
                canvas.DrawBitmap(bitmap, width - bitmap.Width, height / 2 - bitmap.Height / 2, null);

                // The frame runs from 0 to 5 and then wraps.
                currentFrame = (currentFrame + 1) % 6;
            }
            // マージ処理時・データチェック時
            else
            {
                // For merge and check runs, both icons switch only on the final step, frame 7.
                linkBitmap = iconCache[currentFrame == 7 ? Resource.Drawable.logininfo_icon_move : Resource.Drawable.logininfo_icon_uplink2];
                phoneBitmap = iconCache[currentFrame == 7 ? Resource.Drawable.icon_phone : Resource.Drawable.icon_pmslink_round];

                // 電話の描画
                bitmap = phoneBitmap;
                canvas.DrawBitmap(bitmap, 0, height / 2 - bitmap.Height / 2, null);

                // Each row has five arrows and six spaces. For example, 600 wide with two 100-wide
                // icons gives 400 / 6 = 66 with integer division.
                var arrowLoop = 5;
                var arrowBitmap = iconCache[Resource.Drawable.ic_link_remote_arrow_pics1];

                // リンクと電話の残り隙間幅を求める
                var spaceLoop = arrowLoop + 1;
                var spaceWidth = (width - (linkBitmap.Width + phoneBitmap.Width)) / spaceLoop;

                // Row 0 is drawn at 0.9 and row 1 at 0.5 of the smaller icon height, so 100-high
                // icons give y 90 and 50. Since y grows downward, row 1 sits higher on the canvas.
                for (var j = 0; j < 2; j++)
                {
                    float initialWidth;
                    float arrowBottomPosY;
                    if (j == 0)
                    {
                        // 3個目から出力するための調整用横幅
                        initialWidth = arrowBitmap.Width + arrowBitmap.Width / 2;

                        // 矢印上段の描画Y位置
                        arrowBottomPosY = Math.Min(linkBitmap.Height, phoneBitmap.Height) * 0.9f;
                    }
                    else
                    {
                        // 3個目から出力するための調整用横幅
                        initialWidth = (arrowBitmap.Width + arrowBitmap.Width / 2) + spaceWidth;

                        // 矢印下段の描画Y位置
                        arrowBottomPosY = Math.Min(linkBitmap.Height, phoneBitmap.Height) * 0.5f;
                    }

                    // 矢印の描画
                    for (var i = 0; i < arrowLoop; i++)
                    {
                        bitmap = (currentFrame >= (1 + i)) ? arrowBitmap : null;
                        if (bitmap != null)
                        {
                            var x = width - linkBitmap.Width - initialWidth;
                            // Row 0 fills leftward from the link side, and row 1 fills rightward
                            // in reverse order.
                            x -= spaceWidth * (j == 0 ? i : (arrowLoop - 1 - i));
                            canvas.DrawBitmap(bitmap, x, arrowBottomPosY, null);
                        }
                    }

                    // ×描画
                    bitmap = (currentFrame >= 6) ? iconCache[Resource.Drawable.ic_link_remote_arrow_pics2] : null;
                    if (bitmap != null)
                    {
                        // バツ印を描画する基準の始点を算出
                        var x = width - (linkBitmap.Width + initialWidth);

                        // 回転用Matrix作成
                        Matrix matrix = new Matrix();
                        if(j == 0)
                        {
                            // The row 0 cross goes one space past its fifth arrow and is turned
                            // 180 degrees about its own centre, so it stays in place.
                            x -= spaceWidth * arrowLoop;

                            matrix.PostRotate(180, bitmap.Width / 2 + 0, bitmap.Height / 2 + 0);  // 180度回転
                        }
                        else
                        {
                            // The row 1 cross goes one space right of that row's rightmost arrow.
                            // That is width - link width - 1.5 times the arrow width.
                            x += spaceWidth;
                        }

                        // Matrix内にXYの値をセットしておかないと真の描画位置をキープしてまわってしまう
                        matrix.PostTranslate(x, arrowBottomPosY);

                        // The matrix holds both the rotation and the position, so no separate x or
                        // y is passed.
                        canvas.DrawBitmap(bitmap, matrix, null);
                    }
                }

                bitmap = linkBitmap;
                canvas.DrawBitmap(bitmap, width - bitmap.Width, height / 2 - bitmap.Height / 2, null);

                // The frame runs from 0 to 7: arrows build up over frames 1 to 5, the crosses show
                // on 6 and 7, and the icons swap on 7.
                currentFrame = (currentFrame + 1) % 8;
            }
        }
    }
}
