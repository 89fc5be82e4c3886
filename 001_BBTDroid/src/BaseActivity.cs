/*
 * Each screen extends this activity, which decides on every resume whether the app came back from
 * outside and, if so, runs a chain of checks. The chain hops between worker tasks and the UI
 * thread through RunOnUiThread. Flags such as isChildActivityStarted, isInformationStart and
 * isPasscodeStart are set by the StartActivity overrides and the prompt launchers, then read again
 * in OnRestart and OnResume, so their order matters. The application-wide isStartActivity flag is
 * raised after each prompt launch, and the StartActivity override then skips launches until it is
 * lowered. Sync results pass through a dialog id and a Bundle into OnCreateDialog, and end in
 * OnFinishSyncValneVik, which goes on to the announcement check and tells subclasses to reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BBTCore;
using Microsoft.Maui.Devices;
using System.Threading.Tasks;
using SQLite;
using SYSAFEN.Droid;

namespace BBT.Droid
{
    /// <summary>
    /// Base for the app's screens. It tracks whether the app is coming back from the background or
    /// returning from one of its own child screens. On a real return from the background it runs
    /// the passcode, forced-update, sync, announcement and ValneVik prompt chain, in that order.
    /// </summary>
    public class BaseActivity : Activity
    {
        /// <summary>
        /// Set by the StartActivity overrides when a launch targets an in-app screen. OnRestart
        /// reads it to tell a return from that screen apart from a return from the background, and
        /// clears it.
        /// </summary>
        bool isChildActivityStarted = false;
        protected bool HomeActivityIsDisplayed = false;

        /// <summary>
        /// Set in OnRestart on a real background return, after which OnResume runs
        /// DoProcessFromBackground. Nothing in OnResume clears it, so each prompt launcher and the
        /// sync step clear it to stop later resumes from rerunning the chain.
        /// </summary>
        protected bool IsFromBackground = false;
        /// <summary>
        /// Set when the passcode screen is launched. When this screen resumes after the passcode
        /// screen, the flag sends DoProcessFromBackground into its after-passcode branch, which
        /// clears it.
        /// </summary>
        protected bool isPasscodeStart = false;

        /// <summary>
        /// Guards against a second sync. It is set when a sync starts and cleared on success or in
        /// OnFinishSyncValneVik.
        /// </summary>
        bool isSynchronizing = false;
        /// <summary>
        /// Set after the announcement screen is launched. While it is set, OnRestart leaves
        /// IsFromBackground alone, and the next OnResume clears both this flag and
        /// isChildActivityStarted.
        /// </summary>
        bool isInformationStart = false;
        protected bool isVersionUp = false;
        /// <summary>
        /// Static, so every screen shares it. It is cleared when a sync result arrives while the
        /// screen is finishing, and nothing here sets it back to true.
        /// </summary>
        public static bool isSyncDialogShouldBeShowed = true;

        /// <summary>
        /// A subclass can set this so that the next DoProcessFromBackground still does the backup
        /// and uid steps but skips the prompt chain once, then clears it.
        /// </summary>
        protected bool ignoreOnceDoProcess = false;

        /// <summary>
        /// Dialog ids are passed to ShowDialog and matched in OnCreateDialog, so they must stay
        /// distinct from each other and from ids that subclasses use.
        /// </summary>
        protected const int NoMemoryAlertId = 999;

        /// <summary>
        /// Bundle key under which ShowSyncValneVikLoading stores the sync result as an int for the
        /// error dialog.
        /// </summary>
        const string ExecuteResultArgsKey = "resultInt";
        protected const int ValneVikSyncErrorId = 10000;
        protected const int ForceVersionUpAlarmId = 20000;

        /// <summary>
        /// Of these request codes, only InformationActicityRequestCode and
        /// BBTAppPublicLunaIdActivityRequestCode are handled in OnActivityResult here.
        /// </summary>
        protected const int InformationActicityRequestCode = 100;
        protected const int BBTAppPublicLunaIdActivityRequestCode = 103;
        protected const int BBTAppSystemAlertWindowRequestCode = 107;

        /// <summary>
        /// When an Ok result from the announcement screen carries this extra as true,
        /// OnActivityResult clears the announcement and child flags.
        /// </summary>
        protected const string InformationResultKey = "externalBrowserKey";

        /// <summary>
        /// Short class names of launched screens that count as outside the app. Launching one
        /// leaves isChildActivityStarted false, so coming back from it runs the background chain.
        /// Names that start with a dot match the ShortClassName form that Android gives to
        /// components in the app's own package.
        /// </summary>
        protected static readonly string[] ExternalActivityClassNames = new String[] { "com.google.ads.AdActivity" , ".AlbumTabSwitchActivity", ".AlbumMain.ActivityMainDropList" };

        /// <summary>
        /// True from the start of ShowSyncValneVikLoading until its result has been handled on the
        /// UI thread.
        /// </summary>
        protected bool isConnectingWithValneVik = false;
        /// <summary>
        /// When true, OnResume logs a page view under the class's simple name. When false, a
        /// subclass calls TrackingActivity with its own page name instead.
        /// </summary>
        protected bool trackingActivityAuto = true;
        /// <summary>
        /// Return <see cref="BbtApplication"/> instance that works as application singleton.
        /// </summary>
        public BbtApplication BbtApplication
        {
            // The as cast gives null if the Application object is not a BbtApplication.
            get { return Application as BbtApplication; }
        }

        /// <summary>
        /// Sobreescrita do método onCreate() da Activity.
        /// </summary>
        /// <param name="savedInstanceState">
        /// Um objeto Bundle contendo os dados de instância do aplicativo.<para/>
        /// Esse objeto será nulo caso essa seja a primeira vez que o aplicativo estará sendo ativado, ou um objeto Bundle construído com o método <see cref="Activity.onSaveInstanceState"/>, caso contrário.
        /// O objeto Bundle é preenchido ao serem chamados métodos <see cref="Activity.startActivity"/> e <see cref="Activity.startActivityForResult"/>.
        /// </param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Every screen creation clears the application's launchFromNonActive flag after the
            // base setup.
            base.OnCreate(savedInstanceState);

            (Application as BbtApplication).launchFromNonActive = false;
        }

        /// <summary>
        /// Sobreescrita do método onPause() da Activity.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Sobreescrita do método onRestart() da Activity.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();

            // While the announcement screen is open, a restart changes nothing. Otherwise a
            // restart with no in-app launch before it counts as a background return and asks the
            // banner to show its note image. A restart after an in-app launch only consumes the
            // flag, so the next restart is judged afresh. For example, opening a child screen and
            // coming back clears the flag; pressing Home and returning then sets IsFromBackground.
            if (!isInformationStart)
            {
                if (!isChildActivityStarted)
                {
                    IsFromBackground = true;
                    BbtApplication.BannerViewShouldShowTaionNoteImgView = true;
                }
                else
                {
                    isChildActivityStarted = false;
                }
            }
        }

        /// <summary>
        /// Sobreescrita do método onResume() da Activity.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            // Every screen except the alarm screen stops a playing alarm sound when it resumes.
            if (Class.SimpleName != typeof(NotifyAlarmActivity).Name)
            {
                //Stop alarm music
                CustomMediaPlayer play = CustomMediaPlayer.GetInstance();
                if (play.IsPlaying())
                {
                    play.StopSound();
                }
            }

            // The chain runs after a background return, after a passcode launch, or when the
            // application asks for it. The application flag is cleared before the run, so that
            // request fires only once.
            if (IsFromBackground || isPasscodeStart || (Application as BbtApplication).ShouldDoBackgroundProcess)
            {
                (Application as BbtApplication).ShouldDoBackgroundProcess = false;
                DoProcessFromBackground();
            }

            // After a return from the announcement screen, IsFromBackground is already false and
            // the chain does not run. Both flags are reset here for the next restart.
            if (isInformationStart)
            {
                isInformationStart = false;
                isChildActivityStarted = false;
            }

            if (trackingActivityAuto)
            {
                GAManager.GetInstance(ApplicationContext).TrackPageViewByKey(Class.SimpleName);
            }

            // Called on every resume. The method itself decides whether anything is shown.
            ShowVersionUpdatedDialog();
        }

        /// <summary>
        /// <see cref="Context.StartActivity(Intent)"/> をオーバーライドし、isChildActivityStartedフラグを立てます。
        /// </summary>
        /// <param name="intent">Intent</param>
        public override void StartActivity(Intent intent)
        {
            // View and SendTo intents open other apps, and listed class names count as external,
            // so both leave the flag false and the return is treated as a background return. Any
            // other launch counts as an in-app child screen. For example, opening a link with
            // ActionView and coming back runs the chain in OnResume.
            if (intent.Action == Android.Content.Intent.ActionView || intent.Action == Android.Content.Intent.ActionSendto)
            {
                isChildActivityStarted = false;
            }
            else if (intent.Component != null && 0 <= Array.IndexOf(ExternalActivityClassNames, intent.Component.ShortClassName))
            {
                isChildActivityStarted = false;
            }
            else
            {
                isChildActivityStarted = true;
            }

            // The child flag is set before this check, so even a skipped launch marks a child
            // screen. While the application's isStartActivity is true the launch is dropped. The
            // prompt launchers lower the flag around their own call and raise it again afterward.
            if ((Application as BbtApplication).isStartActivity)
            {
                return;
            }

            base.StartActivity(intent);
        }

        /// <summary>
        /// Uses the same classification as StartActivity, but the isStartActivity gate is not
        /// applied here, so launches for a result always reach the base call.
        /// </summary>
        public override void StartActivityForResult(Android.Content.Intent intent, int requestCode)
        {
            if (intent.Action == Android.Content.Intent.ActionView || intent.Action == Android.Content.Intent.ActionSendto) 
            {
                isChildActivityStarted = false;
            }
            else if (intent.Component != null && 0 <= Array.IndexOf(ExternalActivityClassNames, intent.Component.ShortClassName))
            {
                isChildActivityStarted = false;
            }
            else
            {
                isChildActivityStarted = true;
            }

            base.StartActivityForResult(intent, requestCode);
        }

        /// <summary>
        /// <see cref="Android.App.Activity.OnActivityResult"/> のオーバーライド。ユーザが派遣元Activityに戻ってきた時に呼出されます。
        /// </summary>
        /// <param name="requestCode">startActivityForResult()を呼出した時、この引数に渡したリクエストコード</param>
        /// <param name="resultCode">派遣先Activityから派遣元Activityに戻る時、Result.Ok・Result.Cancelのいずれかを派遣先Activityのクラスから指定して送ります。</param>
        /// <param name="data">派遣先Activityで処理を実施し、戻りのActivityに渡したいデータがある時に渡します。</param>
        protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
            // An Ok result whose InformationResultKey extra is true clears both announcement flags
            // right here.
            if (requestCode == InformationActicityRequestCode && resultCode == Android.App.Result.Ok && data.GetBooleanExtra(BaseActivity.InformationResultKey, false) == true)
            {
                isInformationStart = false;
                isChildActivityStarted = false;
            }

            if (requestCode == BBTAppPublicLunaIdActivityRequestCode)
            {
                switch (resultCode)
                {
                    case Result.Ok:
                    // The custom code FirstUser + 1 is handled exactly like Ok.
                    case Result.FirstUser + 1:
                        //マージではない
                        string loginUrl = BBTCore.Const.GetAuthenticateUrl(Settings.GetStringConfiguration(ApplicationContext, "AuthorizationProvider_ClientId")) + "&provider_type=5";

                        // Before the login web view opens, the flow type is set to Setting, the
                        // merge-complete flag is reset to false and cookies are cleared.
                        SharedPreferencesManager.SaveValneVikInitFlowType(this, ValneVikInitFlowType.Setting);
                        SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(this, false);
                        LoginHelper.ClearCookies(this);

                        Intent intentLogin = new Intent(this, typeof(LoginWebViewActivity));
                        intentLogin.PutExtra("path", loginUrl);
                        intentLogin.PutExtra("FromWhere", (int)LoginWebViewActivity.FromWhereType.SettingLogin);//アプリからのログイン
                        // This goes through the overridden StartActivity, so it is dropped while
                        // isStartActivity is true.
                        StartActivity(intentLogin);
                        break;
                    default:
                        break;
                }
            }
            
            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Google Analyticsにカスタムイベントを送出します。
        /// </summary>
        /// <param name="category">イベントのカテゴリ</param>
        /// <param name="action">イベントのアクション</param>
        /// <param name="label">イベントのラベル</param>
        /// <param name="count">イベントのカウント</param>
        protected void GATrackEvent(String category, String action, String label, int count = 1)
        {
            GAManager.GetInstance(ApplicationContext).TrackEvent(category, action, label, count);
        }

        /// <summary>
        /// バックグラウンドから復帰後に実行する処理をまとめた関数
        /// </summary>
        public void DoProcessFromBackground()
        {
            //The version has been up and the user doesn't go through DataBaseUpgradeActivity.
            //Backup the local db manually.
            string appVersionName = PackageManager.GetPackageInfo(PackageName, PackageInfoFlags.MetaData).VersionName;

            // When the installed version name differs from the saved one and there is no client
            // token, the local database is backed up under the previously saved version name. The
            // second argument repeats the empty-token test, so it is true within this branch.
            if (!appVersionName.Equals(SharedPreferencesManager.GetVersionName(this)) && string.IsNullOrEmpty(SharedPreferencesManager.GetClientToken(this)))
            {
                new BBTCore.DataBaseFixDao().backupLocalDB(
                SharedPreferencesManager.GetVersionName(this), string.IsNullOrEmpty(SharedPreferencesManager.GetClientToken(this)), null);
            }

            // With a token, the uid is fetched when none is saved or the carrier flag is still 0.
            // SetUid waits for the server on the calling thread, which is the UI thread when this
            // runs from OnResume.
            if (SharedPreferencesManager.GetClientToken(this) != null)
            {

                if (string.IsNullOrEmpty(SharedPreferencesManager.GetUid(this)) || SharedPreferencesManager.GetIsCarrierIdFlag(this) == 0)
                {
                    SetUid(SharedPreferencesManager.GetClientToken(this));
                }
            }

            // Without a token, a temporary uid is created and saved. Later runs find it saved and
            // skip this step.
            if (SharedPreferencesManager.GetClientToken(this) == null && SharedPreferencesManager.GetTemporaryUid(this) == null)
            {
                SharedPreferencesManager.SaveTemporaryUid(this, TemporaryUidCreateUtils.TemporaryUidCode());
            }

            // The one-time skip comes after the backup and uid steps, so those steps still run.
            if (ignoreOnceDoProcess)
            {
                ignoreOnceDoProcess = false;
                return;
            }

            // Branches are chosen by the concrete screen's class name and by isPasscodeStart, and
            // the first match wins.
            if (Class.SimpleName == typeof(PasscodeInputActivity).Name && ((PasscodeInputActivity)this).passcodeState == PasscodeInputActivity.PasscodeState.Unlock)
            {
                //パスコードと同時に立ち上がる場合、何もしない
            }
            else if (Class.SimpleName == typeof(ForceVersionUpActivity).Name && !isPasscodeStart)
            {
                //強制バージョンアップと同時に立ち上がる場合はバージョンチェックとパスコードチェックを行う
                CheckPassCode();
            }
            else if (Class.SimpleName == typeof(InfomationAcivity).Name && !isPasscodeStart)
            {
                //お知らせで立ち上ったらお知らせと強制バージョンアップチェック
                if (CheckPassCode() == false)
                {
                    // On the announcement screen only the version check and the sync run. The
                    // announcement check and the ValneVik prompt are left out.
                    Task.Factory.StartNew(() =>
                    {
                        return CheckForceVersionUp();
                    })
                        .ContinueWith((result) =>
                        {
                            if (result.Result == false)
                            {
                                RunOnUiThread(() => SyncValneVikToLocalDataFromBackground());
                            }
                        });
                }
            }
            else if (!isPasscodeStart)
            {
                //通常の画面で立ち上がる場合、強制バージョンアップ、ValneVikデータ同期、お知らせ、ValneVik導線チェックを行う。
                if (CheckPassCode() == false)
                {
                    // Each step waits for the one before it. The forced-update check runs on a
                    // worker thread. Sync starts only when no update is forced. Announcements are
                    // checked only when no sync was started, because after a sync
                    // OnFinishSyncValneVik does that check itself. The ValneVik prompt then runs
                    // whatever the announcement result was.
                    Task.Factory.StartNew(() =>
                    {
                        return CheckForceVersionUp();
                    })
                        .ContinueWith((result) =>
                        {
                            if (result.Result == false)
                            {
                                // The sync step is called on the UI thread. A true result means
                                // the sync path checks announcements itself in
                                // OnFinishSyncValneVik, so this path stops there.
                                bool syncValneVikIsExecute = false;
                                RunOnUiThread(() => {
                                    syncValneVikIsExecute = SyncValneVikToLocalDataFromBackground();
                                    if (syncValneVikIsExecute == false)
                                    {
                                        // CheckInformation runs on a worker task, and the ValneVik
                                        // prompt follows on the UI thread whether or not an
                                        // announcement screen was launched.
                                        Task.Factory.StartNew(() =>
                                        {
                                            return CheckInformation();
                                        })
                                            .ContinueWith((infoResult) =>
                                            {
                                                RunOnUiThread(() =>
                                                {
                                                    CheckValneVikInducument();
                                                });
                                            });
                                    }
                                });
                            }
                        });
                }
            }
            else
            {
                //パスコードからの復帰の場合はお知らせと強制バージョンアップとValneVikデータ同期、導線を行う
                isPasscodeStart = false;
                // isPasscodeStart is cleared first, and the chain then runs without another
                // passcode check, so the user is not asked twice.
                Task.Factory.StartNew(() =>
                {
                    return CheckForceVersionUp();
                })
                    .ContinueWith((result) =>
                    {
                        if (result.Result == false)
                        {
                            bool syncValneVikIsExecute = false;
                            RunOnUiThread(() => {
                                syncValneVikIsExecute = SyncValneVikToLocalDataFromBackground();
                                if (syncValneVikIsExecute == false)
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        return CheckInformation();
                                    })
                                        .ContinueWith((infoResult) =>
                                        {
                                            RunOnUiThread(() =>
                                            {
                                                CheckValneVikInducument();
                                            });
                                        });
                                }
                            });
                        }
                    });
            }
        }

        /// <summary>
        /// ValneVik導線の有無をチェックします。
        /// </summary>
        /// <returns>ValneVik導線の有無。</returns>
        bool CheckValneVikInducument()
        {
            //導線画面の表示条件
            bool initialBoot = SharedPreferencesManager.GetInitialBoot(this);
            bool isAlreadyShowValneVikFlow = SharedPreferencesManager.GetInduceValneVikCompleteFlag(this);
            bool isLogin = SharedPreferencesManager.GetClientToken(this) != null;
            bool isMergeValneVik = SharedPreferencesManager.GetMergeValneVikDataCompleteFlag(this);

            // Non-short-circuit & is used on plain bools, which gives the same result as &&. The
            // prompt shows only after first boot, once its flow is flagged, for a logged-in user
            // whose data is not merged yet, and when no ValneVik flow is already running.
            if (!initialBoot & isAlreadyShowValneVikFlow & isLogin & !isMergeValneVik && !BbtApplication.IsValneVikFlowing)
            {
                // The prompt screen is opened through the overridden StartActivity, and true is
                // returned right after that call.
                Intent intent = new Intent(this, typeof(ValneVikAboutUseActivity));
                StartActivity(intent);
                return true;
            }
            return false;
        }

        /// <summary>
        /// パスコードのチェックを行います
        /// </summary>
        /// <returns>true : パスコード画面表示/ false: パスコードなしの為、表示しない</returns>
        bool CheckPassCode()
        {
            // A stored encrypted passcode means a lock is set. isStartActivity is lowered only for
            // this launch, then raised. IsFromBackground is cleared and isPasscodeStart set, so
            // the next resume of this screen takes the after-passcode branch.
            if (SharedPreferencesManager.GetEncryptedPasscode(ApplicationContext) != null)
            {
                // パスコード画面起動フラグがオン
                (Application as BbtApplication).isStartActivity = false;
                IsFromBackground = false;
                Intent intent = new Intent(ApplicationContext, typeof(PasscodeInputActivity));
                intent.PutExtra("passcode_unlock", true);
                StartActivity(intent);
                isPasscodeStart = true;
                (Application as BbtApplication).isStartActivity = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 強制バージョンアップチェックを行います。
        /// </summary>
        /// <returns>true : 強制バージョンアップ画面表示/ false: 強制バージョンアップ無し</returns>
        bool CheckForceVersionUp()
        {
            // Runs on a worker task, and only the screen launch is posted to the UI thread. A null
            // reply or one with an error code counts as no forced update, so the chain goes on.
            ValneVikLogic valneVikLogic = new ValneVikLogic(SharedPreferencesManager.GetClientToken(ApplicationContext));

            String authorization = Settings.GetStringConfiguration(ApplicationContext, "AuthorizationProvider_ClientId");
            String OSVersion = DeviceInfo.VersionString;

            // Device.OSVersionが、x.x.x、又はx.xとなってしまうため、x.x.x.xとしてフレームワークに伝える
            // そのため以下で調整する
            if (OSVersion == null) return false;
            // The OS version gets at least three dot-separated parts: "14" becomes "14.0.0" and
            // "13.1" becomes "13.1.0". A value that already has two or more dots is sent
            // unchanged, and a null version ends the check with false.
            if (OSVersion.Count(s => s == '.') == 0)
            {
                OSVersion += ".0.0";
            }
            else if (OSVersion.Count(s => s == '.') == 1)
            {
                OSVersion += ".0";
            }
            string appVersionName = PackageManager.GetPackageInfo(PackageName, PackageInfoFlags.MetaData).VersionName;

            // フレームワーク側に判定させる
            ForceVersionUpFlagReceive recive = valneVikLogic.GetForceVersionUpFlag(authorization, OSVersion, appVersionName);
            if (recive == null || recive.ErrorCode != null)
            {
                return false;
            }
           
            // Only Required opens the update screen, and every other flag value returns false.
            // True is returned before the posted launch has run.
            if (recive.ForceVersionUpFlag == BBTCore.ForceVersionUpFlag.Required )
            {
                RunOnUiThread(() =>
                {
                    (Application as BbtApplication).isStartActivity = false;
                    IsFromBackground = false;
                    Intent intent = new Intent(ApplicationContext, typeof(ForceVersionUpActivity));
                    StartActivity(intent);
                    (Application as BbtApplication).isStartActivity = true;
                });
                return true;
            }
            return false;
        }

        /// <summary>
        /// バージョンアップ後初起動時ダイアログの表示判定を行います。
        /// </summary>
        public void ShowVersionUpdatedDialog()
        {
            // For the version name tested next, the method returns before any other check, so the
            // saved version name is not updated either.
            var versionName = PackageManager.GetPackageInfo(PackageName, PackageInfoFlags.MetaData).VersionName;
            // For injecting test case.
            if (versionName == "4.10.4") return;

            // The dialog path applies only after first boot and the hospital question are both
            // done. Otherwise the current version is saved at once, so finishing setup later does
            // not bring up a dialog for the version installed during setup.
            if (!SharedPreferencesManager.GetInitialBoot(this) && SharedPreferencesManager.GetIsFromHospitalQuestionCompleted(this))
            {
                // A differing saved name means this is the first resume after an update. The fetch
                // runs on a worker task, and the version name is saved only after the dialog is
                // shown. A failed fetch, an empty title or message, or a finishing screen leaves
                // it unsaved, and the next resume tries again.
                if (!versionName.Equals(SharedPreferencesManager.GetVersionName(ApplicationContext)))
                {

                    Task.Factory.StartNew(() =>
                    {
                        ForceVersionUpDialogueFacade fac = new ForceVersionUpDialogueFacade();
                        string url = Settings.GetStringConfiguration(ApplicationContext, "force_versionup_alerm_url");
                        ForceVersionUpDialogueDto dto = fac.GetDialogueInfo(url);
                        RunOnUiThread(() =>
                        {
                            if (dto != null && !string.IsNullOrEmpty(dto.Title) && !string.IsNullOrEmpty(dto.Message) && !IsFinishing)
                            {
                                Bundle args = new Bundle();
                                args.PutString("msg", dto.Message);
                                args.PutString("title", dto.Title);
                                //ユーザタイプ、登録状況でフィルタをかける
                                if (dto.DetailList != null && dto.DetailList.Count > 0)
                                {
                                    // Details are narrowed by exact version, then by login state
                                    // (Login or All when logged in, Local or All otherwise), then
                                    // by hope stage, where any other stage uses the Pregnancy
                                    // filter. Only the first remaining detail is shown. Example: a
                                    // logged-out BirthControl user gets the first entry for this
                                    // version whose target is Local or All and whose stage is
                                    // BirthControll or All.
                                    List<VersionUpDialogueDetailDto> detailDtoList = dto.DetailList.Where(d => d.Version.Equals(versionName)).ToList();
                                    if (SharedPreferencesManager.GetClientToken(ApplicationContext) != null)
                                    {
                                        detailDtoList = detailDtoList.Where(t => t.Target == VersionUpTarget.Login || t.Target == VersionUpTarget.All).ToList();
                                    }
                                    else
                                    {
                                        detailDtoList = detailDtoList.Where(t => t.Target == VersionUpTarget.Local || t.Target == VersionUpTarget.All).ToList();
                                    }

                                    //子供の月経状態でフィルタをかける
                                    ProfileDto.HopeTypeCode hopeType = SharedPreferencesManager.GetHopeType(ApplicationContext);
                                    if (hopeType == ProfileDto.HopeTypeCode.BirthControl)
                                    {
                                        detailDtoList = detailDtoList.Where(t => t.Stage == VersionUpStage.BirthControll || t.Stage == VersionUpStage.All).ToList();
                                    }
                                    else if (hopeType == ProfileDto.HopeTypeCode.Pregnancy)
                                    {
                                        detailDtoList = detailDtoList.Where(t => t.Stage == VersionUpStage.Pregnancy || t.Stage == VersionUpStage.All).ToList();
                                    }
                                    else if (hopeType == ProfileDto.HopeTypeCode.DuringPregnancy)
                                    {
                                        detailDtoList = detailDtoList.Where(t => t.Stage == VersionUpStage.DuringPregnancy || t.Stage == VersionUpStage.All).ToList();
                                    }
                                    else
                                    {
                                        detailDtoList = detailDtoList.Where(t => t.Stage == VersionUpStage.Pregnancy || t.Stage == VersionUpStage.All).ToList();
                                    }
                                    if (detailDtoList.Count > 0)
                                    {
                                        args.PutString("detail", detailDtoList[0].Detail);
                                    }
                                }
                                // Android builds a dialog shown by id through OnCreateDialog only
                                // on its first ShowDialog for that id, and reuses it until
                                // RemoveDialog is called for the id.
                                ShowDialog(ForceVersionUpAlarmId, args);

                                SharedPreferencesManager.SaveVersionName(ApplicationContext, versionName);
                            }
                        });
                    });
                }
            }
            else
            {
                SharedPreferencesManager.SaveVersionName(ApplicationContext, versionName);
            }
        }

        /// <summary>
        /// バックグラウンドからの復帰中にValneVik差分取込を行います。
        /// </summary>
        /// <returns>処理の実施有無を返却する。
        /// true：処理実施
        /// false：処理せず</returns>
        bool SyncValneVikToLocalDataFromBackground() {
            // A sync starts only for a logged-in user whose merge is complete and while no sync is
            // running. It clears IsFromBackground so that later resumes do not restart the chain.
            if (SharedPreferencesManager.GetClientToken(ApplicationContext) != null &&
                isSynchronizing == false &&
                SharedPreferencesManager.GetMergeValneVikDataCompleteFlag(this)) {
                ShowSyncValneVikLoading();
                IsFromBackground = false;
                return true;
            }
            return false;
        }

        public void ShowSyncValneVikLoading()
        {
            // The sync runs on a worker task, and its result is handled on the UI thread.
            // Unauthorized results open the unauthorized dialog, whose first flag is true only for
            // the C003 case. Other failures pass the result as an int through the Bundle to
            // OnCreateDialog. On failure this method does not call OnFinishSyncValneVik; the error
            // dialog calls it when closed, and nothing is shown while the screen is finishing.
            isConnectingWithValneVik = true;
            Task.Factory.StartNew(() =>
            {
                return SynchronizeValneVikAndLocalMaster();
            }).ContinueWith((result) =>
            {
                RunOnUiThread(() =>
                {
                    ValneVikExecuteResult syncResult = result.Result;
                    SetIsSyncDialogShouldBeShowed();
                    if (!ValneVikResultHandler.IsSuccess(syncResult))
                    {
                        if (!IsFinishing)
                        {
                            if (syncResult == ValneVikExecuteResult.UnauthorizedC003
                                || syncResult == ValneVikExecuteResult.UnauthorizedOther)
                            {
                                UnauthorizedDialogFragment unauthorizedDlg = new UnauthorizedDialogFragment();
                                unauthorizedDlg.Show(this, syncResult == ValneVikExecuteResult.UnauthorizedC003, false, false);
                            }
                            else
                            {
                                var args = new Bundle();
                                args.PutInt(ExecuteResultArgsKey, (int)syncResult);
                                ShowDialog(ValneVikSyncErrorId, args);
                            }
                        }
                    }
                    else
                    {
                        OnFinishSyncValneVik(syncResult);
                    }
                    isConnectingWithValneVik = false;
                });
            });
        }

        /// <summary>
        /// Runs on a worker thread. The facade gets the current network state and two callbacks
        /// that save the synced profile and custom profile data into preferences.
        /// </summary>
        public ValneVikExecuteResult SynchronizeValneVikAndLocalMaster() {
            isSynchronizing = true;

            IValneVikInfoDao infoDao = new ValneVikInfoDao(ApplicationContext);

            ValneVikFacade fac = new ValneVikFacade(infoDao);

            Action<ProfileDto> profileUpdateHandle = (dto =>
            {
                SharedPreferencesManager.SaveProfileData(ApplicationContext, dto);
            });
            Action<CustomProfileDto> customProfileUpdateHandle = (dto =>
            {
                SharedPreferencesManager.SaveCustomProfileData(ApplicationContext, dto);
            });

            ValneVikExecuteResult result = fac.SyncData(NetworkInfoManager.IsValidNetworkStatus(ApplicationContext),     
                                                        profileUpdateHandle, customProfileUpdateHandle, null);
            // After a failure isSynchronizing stays true, which blocks a new background sync. It
            // is cleared again when the error dialog is closed or cancelled through
            // OnFinishSyncValneVik.
            if (ValneVikResultHandler.IsSuccess(result))
            {
                isSynchronizing = false;
            }
            return result;
        }

        /// <summary>
        /// A logged-in user's hope stage goes to the ID service's profile first, as the next sync
        /// writes that profile over the phone's; then, or at once without an ID, saved runs. A
        /// failure shows the stage's error dialog and saved does not run.
        /// </summary>
        protected void SendHopeType(ProfileDto.HopeTypeCode stage, Action saved)
        {
            string clientToken = SharedPreferencesManager.GetClientToken(ApplicationContext);
            if (clientToken == null)
            {
                saved();
                return;
            }

            // The network state is read on the UI thread before the task starts, and being offline
            // gives NetworkError without any request. The profile is fetched, its HopeType
            // replaced, and the whole profile sent back, so its other fields keep the values the
            // server returned.
            bool isValidNetwork = NetworkInfoManager.IsValidNetworkStatus(ApplicationContext);
            var loadingView = new LoadingView(this);
            loadingView.Show();
            Task.Run(() =>
            {
                var logic = new ValneVikLogic(clientToken);
                var receive = isValidNetwork ? logic.GetProfileData() : null;
                var result = isValidNetwork ? ToResult(receive) : ValneVikExecuteResult.NetworkError;
                if (ValneVikResultHandler.IsSuccess(result))
                {
                    var profile = ProfileDxo.Convert(receive);
                    profile.HopeType = stage;
                    result = ToResult(logic.UpdateProfileData(ProfileDxo.Convert(profile)));
                }
                // The loading view is dismissed first, and the outcome is handled in its callback.
                // The error dialog's only button just closes it.
                RunOnUiThread(() => loadingView.Dismiss(() =>
                {
                    if (ValneVikResultHandler.IsSuccess(result))
                    {
                        saved();
                        return;
                    }
                    var dialog = new CustomDialog(this)
                    {
                        Title = ValneVikResultHandler.GetDialogTitleForStage(result),
                        Text = ValneVikResultHandler.GetDialogMessageForStage(result),
                        PositiveText = GetString(Resource.String.common_msg_close)
                    };
                    dialog.ClickPositive += (sender, e) => dialog.Dismiss();
                    dialog.Show();
                }));
            });
        }

        /// <summary>
        /// A missing reply counts as UnknownError. Otherwise the reply's error code and description
        /// decide the result.
        /// </summary>
        protected static ValneVikExecuteResult ToResult(BaseValneVikReceive receive)
        {
            return receive == null ? ValneVikExecuteResult.UnknownError : ValneVikResultHandler.GetResult(receive.ErrorCode, receive.ErrorDescription);
        }

        /// <summary>
        /// ValneVik情報取得処理後に、画面の各種データを再及びレイアウトを再構築する必要がある画面は
        /// このメソッドをoverrideしてください。
        /// </summary>
        /// <param name="exexuteResult">実行結果</param>
        protected virtual void ReloadAllDataAfterSyncValneVik(ValneVikExecuteResult exexuteResult) { }

        /// <summary>
        /// お知らせ判定を行います。
        /// </summary>
        /// <returns>true : 表示データなし/ false；表示データあり</returns>
        bool CheckInformation()
        {
            // On first boot no announcements are fetched. Otherwise the fetch runs on the worker
            // task that calls this, and a SQLite error shows the no-memory dialog on the UI
            // thread.
            if (SharedPreferencesManager.GetInitialBoot(ApplicationContext))
            {
                return true;
            }

            string urlStr = Settings.GetStringConfiguration(ApplicationContext, "information_url");
            InformationFacade fac = new InformationFacade();

            try
            {
                ((Application as BbtApplication)).informationData = fac.GetInformationData(urlStr);
            }
            catch (SQLiteException)
            {
                RunOnUiThread(() =>
                {
                    ShowDialog(NoMemoryAlertId);
                });

                return true;
            }

            // The fetched data is kept on the application object, and null means there is nothing
            // to show.
            if ((Application as BbtApplication).informationData == null)
            {
                return true;
            }

            // StartActivityForResult does not pass through the isStartActivity gate. Setting
            // isInformationStart afterward keeps the return from this screen from counting as a
            // background return.
            RunOnUiThread(() =>
            {
                (Application as BbtApplication).isStartActivity = false;
                IsFromBackground = false;
                Intent intent = new Intent(ApplicationContext, typeof(InfomationAcivity));
                StartActivityForResult(intent, InformationActicityRequestCode);
                (Application as BbtApplication).isStartActivity = true;
                isInformationStart = true;
            });

            return true;
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            Dialog dialog;
            // The args come from the first ShowDialog call for the id. A missing result int falls
            // back to UnknownError.
            switch (id)
            {
                case NoMemoryAlertId:
                    CustomDialog noMemoryDialog = new CustomDialog(this)
                    {
                        Text = GetString(Resource.String.err_sqlite_nomemory),
                        PositiveText = GetString(Resource.String.common_msg_close)
                    };
                    // RemoveDialog drops the cached dialog, so the next ShowDialog with this id
                    // builds it again.
                    noMemoryDialog.ClickPositive += ((sender, e) =>
                    {
                        RemoveDialog(NoMemoryAlertId);
                    });
                    dialog = noMemoryDialog;
                    break;

                case ValneVikSyncErrorId:
                    dialog = MakeValneVikSyncErrorDialog(args.GetInt(ExecuteResultArgsKey, (int)ValneVikExecuteResult.UnknownError));
                    break;

                case ForceVersionUpAlarmId:
                    VersionUpView versionDialog = new VersionUpView(this) {
                        Title = args.GetString("title"),
                        Message = args.GetString("msg"),
                        Detail = args.GetString("detail")
                    };

                    dialog = versionDialog;
                    break;

                default:
                    dialog = base.OnCreateDialog(id, args);
                    break;
            }
            return dialog;
        }

        /// <summary>
        /// ValneVik考慮済ダイアログの作成
        /// </summary>
        /// <returns>ダイアログView</returns>
        CustomDialog MakeValneVikSyncErrorDialog(int executeResultInt) {
            // Only UnknownError and ServerIsUnderMaintenance get a retry button, which removes
            // this dialog and starts the sync again while isSynchronizing stays set. Close and
            // cancel both end the sync through OnFinishSyncValneVik before removing the dialog.
            ValneVikExecuteResult result = GetValneVikExecuteResultByInt(executeResultInt);
            CustomDialog dialog = new CustomDialog(this);
            dialog.Title = ValneVikResultHandler.GetDialogTitleForSyncData(result);
            dialog.Text = ValneVikResultHandler.GetDialogMessageForSyncData(result);

            if (result == ValneVikExecuteResult.UnknownError ||
                result == ValneVikExecuteResult.ServerIsUnderMaintenance)
            {
                dialog.PositiveText = GetString(Resource.String.information_retry);
                dialog.ClickPositive += ((sender, e) =>
                {
                    RemoveDialog(ValneVikSyncErrorId);
                    ShowSyncValneVikLoading();
                });
            }
            dialog.NegativeText = GetString(Resource.String.common_close);
            dialog.ClickNegative += ((sender, e) =>
            {
                OnFinishSyncValneVik(result);
                RemoveDialog(ValneVikSyncErrorId);
            });
            dialog.CancelEvent += ((sender, e) => 
            {
                OnFinishSyncValneVik(result);
                RemoveDialog(ValneVikSyncErrorId);
            });

            return dialog;
        }

        void OnFinishSyncValneVik(ValneVikExecuteResult executeResult)
        {
            // Called after a successful sync and after an error dialog is closed. It clears the
            // sync guard, then checks announcements on a worker task unless this is the
            // announcement screen or a passcode return is pending. It then reschedules the
            // forecast notification, lets the subclass reload, and marks the sync as finished on
            // the application object.
            isSynchronizing = false;
            if (Class.SimpleName != typeof(InfomationAcivity).Name && !isPasscodeStart)
            {
                //処理終了時にお知らせのチェック処理を行う。
                Task.Factory.StartNew(() =>
                {
                    CheckInformation();
                });
            }

            CustomAlarmManager.ScheduleForecastNotificationIfNeeded(ApplicationContext);
            ReloadAllDataAfterSyncValneVik(executeResult);

            (Application as BbtApplication).FinishSyncValneVikFlg.IsSyncFinish = true;
        }

        protected ValneVikExecuteResult GetValneVikExecuteResultByInt(int executeResultInt)
        {
            ValneVikExecuteResult executeResult;
            // An int that matches no defined member of the enum maps to UnknownError, so the error
            // dialog always has a known result to describe.
            if (Enum.IsDefined(typeof(ValneVikExecuteResult), executeResultInt))
            {
                executeResult = (ValneVikExecuteResult)executeResultInt;
            }
            else
            {
                executeResult = ValneVikExecuteResult.UnknownError;
            }
            return executeResult;
        }

        protected void TrackingActivity(string pageName)
        {
            // Manual tracking works only when automatic tracking in OnResume is off, so a page is
            // not counted twice.
            if (!trackingActivityAuto)
            {
                GAManager.GetInstance(ApplicationContext).TrackingView(pageName, Class.SimpleName);
            }
        }

        public void SetIsSyncDialogShouldBeShowed()
        {
            // If the screen is finishing when a sync result arrives, the shared static flag turns
            // false for every screen.
            if (IsFinishing) {
                isSyncDialogShouldBeShowed = false;
            }
        }

        protected void SetUid(string clientTokenString) {
            // Calls the server on the caller's thread, and no reply is treated as
            // ServerIsUnderMaintenance. The uid and provider flag are saved only on success with a
            // non-empty uid. A failed lookup leaves the uid as it was, so the next background
            // return tries again when no uid is saved.
            ValneVikLogic fac = new ValneVikLogic(clientTokenString);
            UidProviderTypeReceive receive = fac.GetUidProviderType();
            ValneVikExecuteResult result;
            if (receive != null)
            {
                result = ValneVikResultHandler.GetResult(
                    receive.ErrorCode, receive.ErrorDescription);
            }
            else
            {
                result = ValneVikExecuteResult.ServerIsUnderMaintenance;
            }

            if (receive != null && ValneVikResultHandler.IsSuccess(result) && !string.IsNullOrEmpty(receive.Uid))
            {
                SharedPreferencesManager.SaveUid(ApplicationContext, receive.Uid);
                // Only the provider type "5" is recorded as the ValneVik type. Any other value is
                // recorded as the carrier type.
                if (receive.IdProviderType != "5")
                {
                    SharedPreferencesManager.SaveIsCarrierIdFlag(ApplicationContext, BbtApplication.ProviderTypeReceive.CarrierTypeId);
                }
                else
                {
                    SharedPreferencesManager.SaveIsCarrierIdFlag(ApplicationContext, BbtApplication.ProviderTypeReceive.ValneVikTypeId);
                }
            }
        }

        protected void ShowDialogWhenNotIsFinishing(int id)
        {
            // The dialog is not shown while the screen is finishing.
            if (!IsFinishing)
            {
                ShowDialog(id);
            }
        }

        protected void ShowDialogWhenNotIsFinishing(int id, Bundle args)
        {
            if (!IsFinishing)
            {
                ShowDialog(id, args);
            }
        }
    }
}
