/*
 * Sets up process-wide state when the app starts: crash and analytics reporting, a minimum
 * thread-pool size, a Google Play Services check, the first-run download time, and the static
 * showingViewType that tells screens which tutorial or dialog to open. It also holds observable
 * objects and flags that activities share through the Application instance. Install-referrer data
 * is fetched until it has been handled once. CheckInstallReferrer connects the client with this
 * object as listener. OnInstallReferrerSetupFinished then forwards the referrer to the analytics
 * receiver and saves a preference flag, so later launches skip the lookup.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Analytics;
using Android.Gms.Common;
using Android.OS;
using Android.Preferences;
using BBTCore;
using Com.Android.Installreferrer.Api;
using Firebase.Crashlytics;
using Java.Util;

namespace BBT.Droid
{
    /// <summary>
    /// Application
    /// </summary>
    [Application(AllowBackup = false)]
    public class BbtApplication : Application, IInstallReferrerStateListener
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance should do background process.
        /// </summary>
        /// <value><c>true</c> if should do background process; otherwise, <c>false</c>.</value>
        public bool ShouldDoBackgroundProcess { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valnevik flowing.
        /// </summary>
        /// <value><c>true</c> if this instance is valnevik flowing; otherwise, <c>false</c>.</value>
        public bool IsValneVikFlowing { get; set; }

        /// <summary>
        /// ステージ分けをリアルタイムに変更するためのメソドド
        /// </summary>
        public LastEditRecordDate LastEditRecordDate { get; private set; }

        /// <summary>
        /// Obserber
        /// </summary>
        public FinishSyncValneVik FinishSyncValneVikFlg { get; private set; }

        /// <summary>
        /// Public wrapper over _bannerViewShouldShowTaionNoteImgView, which starts as true.
        /// </summary>
        public bool BannerViewShouldShowTaionNoteImgView {
            get {
                return _bannerViewShouldShowTaionNoteImgView;
            }
            set {
                _bannerViewShouldShowTaionNoteImgView = value; 
            }
        }

        public bool _bannerViewShouldShowTaionNoteImgView = true;

        /// <summary>
        /// Set to true in OnCreate, so it is true in each new process.
        /// </summary>
        public bool launchFromNonActive = false;
        public InformationDataDto informationData;
        public bool isStartActivity;

        /// <summary>
        /// Static, so the value chosen in OnCreate is shared by all code in the process. It
        /// defaults to None.
        /// </summary>
        public static ViewTypes showingViewType = ViewTypes.None;

        public bool shouldCheckPregnancyPromptingInHome;
        private InstallReferrerClient referrerClient;
        /// <summary>
        /// Key of the default-preferences boolean that records a finished install-referrer lookup.
        /// </summary>
        private readonly string prefKey = "CheckedInstallReferrerFlag";

        /// <summary>
        /// Initializes a new instance of the <see cref="BBT.Droid.BbtApplication"/> class.
        /// </summary>
        /// <param name="handle">Java reference.</param>
        /// <param name="transfer">Transfer.</param>
        public BbtApplication(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            launchFromNonActive = true;
            // Both observables are created here, before activities start. Their setters are
            // private, so readers get these same instances.
            LastEditRecordDate = new LastEditRecordDate();
            FinishSyncValneVikFlg = new FinishSyncValneVik();
                                                                         SetupFirebaseCrashlytics();
            SetupFirebaseAnalyticsSetting();            
            // Runs on a pool thread and raises only the minimum worker thread count to 12. The
            // current completion-port minimum is passed back unchanged.
            Task.Factory.StartNew(() => {
                int workerThreads;
                int completionPortThreads;
                System.Threading.ThreadPool.GetMinThreads(out workerThreads, out completionPortThreads);
                System.Threading.ThreadPool.SetMinThreads(12, completionPortThreads);
            });

            // GooglePlayServicesの状態確認
            var googlePlayAvailable = GooglePlayServicesUtil.IsGooglePlayServicesAvailable(this.ApplicationContext);
            // For any result other than Success, a notification carries the pending intent that
            // the library returns for that error code.
            if (googlePlayAvailable != ConnectionResult.Success)
            {
                // 通知表示
                var pendingIntent = GooglePlayServicesUtil.GetErrorPendingIntent(googlePlayAvailable, this.ApplicationContext, 0);
                CustomNotificationManager.NotifyNotAvailableGooglePlayServices(this.ApplicationContext, 4, pendingIntent);
            }

            //DownLoad時間が無い場合現時刻をセットする
            if (SharedPreferencesManager.GetDownLoadTime(this.ApplicationContext) == 0) {
                // The time is stored only when none is saved yet. Later reads turn it into a
                // DateTime from ticks, so a stored 0 would read as year 1.
                SharedPreferencesManager.SaveDownLoadTime (this.ApplicationContext, DateTime.Now);
            }

            // The startup view is chosen in this order: tutorial first; then the stage-setting
            // dialog until it has been shown; then the appeal dialog; then the carrier dialog;
            // otherwise None.
            if (SharedPreferencesManager.GetInitialStartOpenHome(this.ApplicationContext)) {
                showingViewType = ViewTypes.Tutorial;
            } else if (!SharedPreferencesManager.GetInitialStartOpenHome(this.ApplicationContext) &&
                        !SharedPreferencesManager.GetIsStageSettingDialogBeShown(this.ApplicationContext)) {
                showingViewType = ViewTypes.SettingStageDialog;
            } else {
                var isLunaIdAppealShown = false;
                if (!SharedPreferencesManager.GetInitialStartOpenHome(this.ApplicationContext) &&
                            SharedPreferencesManager.GetIsStageSettingDialogBeShown(this.ApplicationContext)) {
                    //ここは早速ダウンロードの方などをロジックで弾いている
                    if (DateTime.Compare(new DateTime (SharedPreferencesManager.GetDownLoadTime(this.ApplicationContext)), DateTime.Now.AddDays(-7)) <= 0
                        && SharedPreferencesManager.GetClientToken(this.ApplicationContext) == null) {
                        // Example: a download 10 days ago, no client token, the appeal last shown
                        // 20 days ago, not logged out and not a carrier user gives
                        // LunaIdAppealDialog. If the appeal was shown 5 days ago instead, control
                        // falls through to the carrier check.
                        if (DateTime.Compare(new DateTime (SharedPreferencesManager.GetLunaIdAppealDialogLastDisplayedTime(this.ApplicationContext)), DateTime.Now.AddDays(-14)) <= 0
                            && SharedPreferencesManager.GetUserLogoutFlag(this.ApplicationContext) == false
                            && SharedPreferencesManager.GetIsCarrierIdFlag(this.ApplicationContext) != ProviderTypeReceive.CarrierTypeId) {
                            showingViewType = ViewTypes.LunaIdAppealDialog;
                            isLunaIdAppealShown = true;
                        }
                    }
                }
                if (!isLunaIdAppealShown) {
                    // Reached only when the appeal was not chosen. A carrier-authenticated user
                    // gets the carrier dialog; any other user gets None.
                    if (SharedPreferencesManager.GetIsCarrierIdFlag(this.ApplicationContext) == ProviderTypeReceive.CarrierTypeId){
                        showingViewType = ViewTypes.CarrierLoginStopCDialog;
                    }
                    else {
                        showingViewType = ViewTypes.None;
                    }
                }
            }

            CheckInstallReferrer();

            CheckRemoveUnSupportFeatures();
        }

        /// <summary>
        /// W525DZのバージョンアップ時に設定を変更する
        /// </summary>
        private void CheckRemoveUnSupportFeatures()
        {
            // W525DZが選択されていたら、手入力で上書き
            if(SharedPreferencesManager.GetTemperatureInputType(this) == TemperatureInputType.W525DZ)
            {
                SharedPreferencesManager.SaveTemperatureInputType(this, TemperatureInputType.Manual);
            }
        }

        private void SetupFirebaseCrashlytics()
        {
            // Collection is switched on explicitly. The user id is attached only when a non-empty
            // uid is stored. The client token key always gets a value, which is an empty string
            // when no token is stored.
            FirebaseCrashlytics.Instance.SetCrashlyticsCollectionEnabled(true);
            var uid = SharedPreferencesManager.GetUid(this.ApplicationContext);
            if (!string.IsNullOrEmpty(uid))
            {
                FirebaseCrashlytics.Instance.SetUserId(uid);
            }

            var clientToken = SharedPreferencesManager.GetClientToken(this.ApplicationContext) ?? "";
            FirebaseCrashlytics.Instance.SetCustomKey("ClientToken", clientToken);

            // When a managed exception reaches the Android runtime unhandled, its full text is
            // added to the Crashlytics log, so it goes with the crash report.
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += (sender, args) =>
            {
                var e = args.Exception; //The Exception that was raised by the application.
                FirebaseCrashlytics.Instance.Log("<--------------------Crash Log--------------------> \n" + e.ToString());
            };
        }
        private void SetupFirebaseAnalyticsSetting()
        {
            bool gaPermission = SharedPreferencesManager.GetGAPermission(ApplicationContext);
            // Passes the stored analytics permission, so tracking is turned on or off to match the
            // user's choice.
            GAManager.GetInstance(this).SettingAppTracking(gaPermission);
        }

        private void CheckInstallReferrer()
        {
            var dm = PreferenceManager.GetDefaultSharedPreferences (this);
            // Once OnInstallReferrerSetupFinished has saved the flag, later launches return here
            // without connecting.
            var checkDone = dm.GetBoolean(prefKey, false);
            if (checkDone) {
                return;
            }

            try
            {
                referrerClient = InstallReferrerClient.NewBuilder(this).Build();
                // StartConnection is called off the main thread with this object as listener, and
                // the result arrives in OnInstallReferrerSetupFinished. If building the client
                // throws, referrerClient is null and that callback ignores any result.
                Task.Factory.StartNew(() => referrerClient.StartConnection(this));
            } catch (Exception e) {
                Console.WriteLine(e);
                referrerClient = null;
            }
        }

        private void TrackInstallReferrer(string referrerUrl)
        {
            Console.WriteLine("referrerUrl=[" + referrerUrl + "]");
            // Posted to the main looper so the analytics receiver's OnReceive runs on the main
            // thread, as it would for a delivered broadcast. The intent carries the
            // INSTALL_REFERRER action and the referrer string in the "referrer" extra.
            new Handler(Looper.MainLooper).Post(() => {
                var receiver = new CampaignTrackingReceiver();
                var intent = new Intent("com.android.vending.INSTALL_REFERRER");
                intent.PutExtra("referrer", referrerUrl);
                receiver.OnReceive(this.ApplicationContext, intent);
            });
        }


        void IInstallReferrerStateListener.OnInstallReferrerServiceDisconnected() { }

        void IInstallReferrerStateListener.OnInstallReferrerSetupFinished(int responseCode)
        {
            // A null client means setup failed or the lookup already finished, so a late callback
            // does nothing.
            if (referrerClient == null) return;
            switch (responseCode)
            {
                case InstallReferrerClient.InstallReferrerResponse.Ok:
                    {
                        ReferrerDetails response = null;
                        try
                        {
                            response = referrerClient.InstallReferrer;
                        } catch (Exception) { }
                        // If reading the details throws or yields null, the flag is not saved, so
                        // the next launch tries again.
                        if (null == response) return;

                        var referrerUrl = response.InstallReferrer;
                        TrackInstallReferrer(referrerUrl);

                        // completed setup
                        var dm = PreferenceManager.GetDefaultSharedPreferences (this);
                        // Commit writes synchronously, so the flag is stored before the connection
                        // is closed and the client released.
                        dm.Edit().PutBoolean(prefKey, true).Commit();

                        referrerClient.EndConnection();
                        referrerClient = null;
                    }
                    break;
                case InstallReferrerClient.InstallReferrerResponse.ServiceUnavailable:
                case InstallReferrerClient.InstallReferrerResponse.FeatureNotSupported:
                // Other response codes leave the flag unsaved, so the lookup runs again on the
                // next launch.
                default:
                    return;
            }
        }

        /// <summary>
        /// プロバイダ認証の情報
        /// </summary>
        public enum ProviderTypeReceive
        {
            /// <summary>
            /// These values are compared with the stored carrier flag. CarrierTypeId decides
            /// between the carrier dialog and the appeal dialog at startup.
            /// </summary>
            UnReceiveProviderTypeId = 0,
            ValneVikTypeId = 1,
            CarrierTypeId = 2
        }

        /// <summary>
        /// リロードをするべきViewTypeの種類
        /// </summary>
        public enum ViewTypes
        {
            None,
            Tutorial,
            SettingStageDialog,
            LunaIdAppealDialog,
            /// <summary>
            /// Numbered 6 rather than 4, so casting these members to int gives 0 to 3 and 6.
            /// </summary>
            CarrierLoginStopCDialog = 6 //Carrier認証停止後ダイアログ
        }
    }
}
