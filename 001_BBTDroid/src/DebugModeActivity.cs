/*
 * Builds a debug screen whose buttons read and change values kept through
 * SharedPreferencesManager: they show the UID, client token, first-use date and billing status,
 * toggle the store review prompt flags, switch to test accounts, sync data, generate random
 * temperatures for a chosen date range, log out and plant a fixed token. Most actions that touch
 * account data first check for a stored client token and, without one, only show the local-user
 * message. Slow work runs through Task.Factory.StartNew, and each chain returns to the UI thread
 * with RunOnUiThread before showing a dialog. All messages go through two CreateAlertDialog
 * overloads: one takes an optional callback run on OK, and the other adds a clipboard copy button.
 */
using Android.App;
using Android.Content;
using System;
using BBTCore;
using Android.OS;
using Android.Widget;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Views;

namespace BBT.Droid
{
    [ActivityAttribute(Label = "DebugModeActivity")]
    public class DebugModeActivity: BaseActivity
    {
        /// <summary>
        /// Start of the range used for generated temperatures. NullDate means nothing has been
        /// picked yet, and both the picker default and the generate button check for it. The
        /// generation loop advances this value.
        /// </summary>
        private DateTime RandomTempStartDate {
            get;
            set;
        } = DateUtils.NullDate;
            
        /// <summary>
        /// Inclusive end of the range for generated temperatures. NullDate means nothing has been
        /// picked yet.
        /// </summary>
        private DateTime RandomTempEndDate {
            get;
            set;
        } = DateUtils.NullDate;
            
        /// <summary>
        /// Shown in place of the action whenever the action needs a client token and none is
        /// stored.
        /// </summary>
        private const string localUserMessage = "I am currently a local user.";

        /// <summary>
        /// Wires every button in the debug layout. Each handler reads stored state when it is
        /// clicked, not when it is wired, so a change made by one button is seen by the next.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.debug);
            ActionBar.Title = "デバッグモード";
            var showUidButton = FindViewById(Resource.Id.showUid) as Button; 
            showUidButton.Click += (a, b) => 
            {
                // ローカルユーザーの場合は表示できる情報が無いのでUIDは表示対象外に設定する
                if(SharedPreferencesManager.GetClientToken(this) == null)
                {
                    CreateAlertDialog(null, localUserMessage);
                }
                else
                {
                    // Passing a third string selects the overload with a copy button, which puts
                    // the UID on the clipboard.
                    CreateAlertDialog("UID", SharedPreferencesManager.GetUid(this), SharedPreferencesManager.GetUid(this));
                }
            };

            var showTokenButton = FindViewById(Resource.Id.showToken) as Button; 
            showTokenButton.Click += (a, b) => 
            {
                // ローカルユーザーの場合は表示できる情報が無いのでClientTokenは表示対象外に設定する
                if(SharedPreferencesManager.GetClientToken(this) == null)
                {
                    CreateAlertDialog(null, localUserMessage);
                }
                else
                {
                    CreateAlertDialog("ClientToken", SharedPreferencesManager.GetClientToken(this), SharedPreferencesManager.GetClientToken(this));
                }
            };

            var showDialog = FindViewById(Resource.Id.showdialog) as Button;
            showDialog.Click += (a,b) => 
            {
                // ローカルユーザーの場合は表示できる情報が無いのでダイアログ表示フラグは表示対象外に設定する
                if(SharedPreferencesManager.GetClientToken(this) == null)
                {
                    CreateAlertDialog(null, localUserMessage);
                }
                else
                {                    
                    // Clearing the already-shown flag and then setting the should-show flag makes
                    // the review prompt eligible to appear again.
                    SharedPreferencesManager.SaveStoreReviewDialogShowedFlag(this, false);
                    SharedPreferencesManager.SaveShouldShowStoreReviewDialogFlag(this);
                    CreateAlertDialog(null, "The review prompt dialog will be displayed.");
                }            
            };

            var hideDialog = FindViewById(Resource.Id.hidedialog) as Button;
            hideDialog.Click += (a,b) => 
            {
                // ローカルユーザーの場合は表示できる情報が無いのでダイアログ表示フラグは表示対象外に設定する
                if(SharedPreferencesManager.GetClientToken(this) == null)
                {
                    CreateAlertDialog(null, localUserMessage);
                }
                else
                {
                    // Setting the already-shown flag suppresses the prompt. The should-show flag
                    // is left as it is.
                    SharedPreferencesManager.SaveStoreReviewDialogShowedFlag(this, true);
                    CreateAlertDialog(null, "The review prompt dialog will be hidden.");
                }
            };

            var showDownloadTime = FindViewById(Resource.Id.showdownloadtime) as Button;
            showDownloadTime.Click += (a, b) => 
            {
                // The stored value is read as DateTime ticks, so a stored 0 would print as
                // 0001-01-01.
                var downloadedDateString = new DateTime(SharedPreferencesManager.GetDownLoadTime(this)).ToString("yyyy-MM-dd");
                CreateAlertDialog("First use date", downloadedDateString);
            };

            var updateDownloadDate = FindViewById(Resource.Id.updatedownloaddate) as Button;
            updateDownloadDate.Click += (a, b) => 
            {       
                // dlg starts as a placeholder and is replaced by the picker before Show. The
                // handlers capture the variable rather than its value, so their Dismiss calls
                // reach the picker.
                Dialog dlg = new Dialog(this);
                var datePicker = new CustomDatePicker(this);
                datePicker.ClickNegative += (d, i) =>
                    {
                        dlg.Dismiss();
                    };

                datePicker.ClickPositive += (obj, args) => 
                    {
                        SharedPreferencesManager.SaveDownLoadTime(this, args.DraftDate);
                        // The picker stays open until OK on this confirmation is pressed, because
                        // the dismiss is passed as the confirmation's callback.
                        CreateAlertDialog(null, "The first update using the daily change is completed.", ()=>dlg.Dismiss());
                    };

                dlg = datePicker;
                dlg.Show();
            };

            var showBillingStatus = FindViewById(Resource.Id.showbillingstatus) as Button;
            showBillingStatus.Click += (a,b) =>
            {
                // Both values are read, but only the status reaches the dialog.
                var status = SharedPreferencesManager.GetLunaChargeStatus(this);
                var type = SharedPreferencesManager.GetLunaChargeType(this);
                CreateAlertDialog("Billing status", status);
            };

            var changecharge = FindViewById(Resource.Id.changecharge) as Button;
            changecharge.Click += (a, b) =>
            {
                ChangeLoginAccount(true);
            };

            var changenoncharge = FindViewById(Resource.Id.changenoncharge) as Button;
            changenoncharge.Click += (a, b) =>
            {
                ChangeLoginAccount(false);
            };

            var mergeData = FindViewById(Resource.Id.mergedata) as Button;
            mergeData.Click += (a, b) =>
            {

                if(SharedPreferencesManager.GetClientToken(this) == null)
                {
                    CreateAlertDialog(null, localUserMessage);
                }
                else
                {
                    Task.Factory.StartNew(() => {
                        var valneVikInfoDao = new ValneVikInfoDao(this);
                        var valneVikFacade = new ValneVikFacade(valneVikInfoDao);
                        Action<ProfileDto> saveSuccessLogic = dto => SharedPreferencesManager.SaveProfileData(ApplicationContext, dto);
                        // Only the profile save callback is supplied; the other two callback
                        // arguments are null.
                        valneVikFacade.SyncData(NetworkInfoManager.IsValidNetworkStatus(this), saveSuccessLogic, null, null);
                    }).ContinueWith(result1 =>
                    {
                        RunOnUiThread(()=>CreateAlertDialog(null, $"Your data has been synchronized."));
                    });
                }
            };

            var tempStartDate = FindViewById(Resource.Id.tempset_startdate) as CustomCompoundButton;
            tempStartDate.Click += (a, b) => 
            {
                Dialog dlg = new Dialog(this);
                var datePicker = new CustomDatePicker(this);
                datePicker.ClickNegative += (d, i) =>
                    {
                        dlg.Dismiss();
                    };

                datePicker.ClickPositive += (obj, args) => 
                    {
                        RandomTempStartDate = args.DraftDate;
                        tempStartDate.Text = DateUtils.StringFromDate(RandomTempStartDate);
                        dlg.Dismiss();
                    };

                dlg = datePicker;
                dlg.Show();

                // Runs after Show and seeds the picker with the earlier pick, or with today when
                // nothing has been picked yet.
                if(RandomTempStartDate == DateUtils.NullDate){
                    datePicker.UpdateDate(DateTime.Today);
                }else{
                    datePicker.UpdateDate(RandomTempStartDate);
                }
            };

            var tempEndDate = FindViewById(Resource.Id.tempset_enddate) as CustomCompoundButton;
            tempEndDate.Click += (a, b) => 
            {
                Dialog dlg = new Dialog(this);
                var datePicker = new CustomDatePicker(this);
                datePicker.ClickNegative += (d, i) =>
                    {
                        dlg.Dismiss();
                    };

                datePicker.ClickPositive += (obj, args) => 
                    {
                        RandomTempEndDate = args.DraftDate;
                        tempEndDate.Text = DateUtils.StringFromDate(RandomTempEndDate);
                        dlg.Dismiss();
                    };

                dlg = datePicker;
                dlg.Show();

                if(RandomTempEndDate == DateUtils.NullDate){
                    datePicker.UpdateDate(DateTime.Today);
                }else{
                    datePicker.UpdateDate(RandomTempEndDate);
                }
            };

            var tempSetting = FindViewById(Resource.Id.tempsetting) as Button;
            tempSetting.Click += (a, b) => 
            {                
                // Nothing is generated until both ends of the range have been picked.
                if(RandomTempStartDate == DateUtils.NullDate || RandomTempEndDate == DateUtils.NullDate){
                    return;
                }

                // The start must be strictly before the end, so equal dates generate nothing.
                if(RandomTempStartDate >= RandomTempEndDate){
                    return;
                }

                List<Temperature> tempList = new List<Temperature>();
                while(true){
                    var rand = new Random();
                    // Next(3550, 3750) returns 3550 to 3749, and dividing by 100 gives 35.50 to
                    // 37.49; for example, 3612 becomes 36.12.
                    decimal insertBBT = new decimal(rand.Next(3550, 3750) / 100.0);
                    var temp = new Temperature{
                        BasalBodyTemperature = insertBBT,
                        CreatedAt = DateTime.Now,
                        Day = RandomTempStartDate,
                        InputType = 1,
                        ModelInfo = "オムロン",
                        UpdatedAt = DateTime.Now
                    };
                    tempList.Add(temp);
                    // The property itself is advanced. For a range of Jan 1 to Jan 3, the loop
                    // creates three records and leaves the start at Jan 4, so a second press stops
                    // at the order check above until a new start is picked, while the button text
                    // still shows the old date.
                    RandomTempStartDate = RandomTempStartDate.AddDays(1);

                    if(RandomTempStartDate > RandomTempEndDate){
                        break;
                    }
                }

                Task.Factory.StartNew(() => {
                    // Local users save straight through TemperatureLogic. Users with a token save
                    // through the facade, which also receives the current network status.
                    if(SharedPreferencesManager.GetClientToken(this) == null)
                    {
                        var logic = new TemperatureLogic();
                        logic.InsertOrReplaceAll(tempList);
                    }
                    else
                    {
                        var valneVikInfoDao = new ValneVikInfoDao(this);
                        var listFacade = new ValneVikTemperatureListFacade(valneVikInfoDao);
                        listFacade.SaveTemperatureList(NetworkInfoManager.IsValidNetworkStatus(this), tempList, null, null);
                    }
                }).ContinueWith(result =>
                {
                    RunOnUiThread(()=>CreateAlertDialog("", "Random body temperature data has been introduced."));
                });
            };

            var logoutButton = FindViewById(Resource.Id.logout) as Button;
            logoutButton.Click += (a, b) =>
            {
                if(SharedPreferencesManager.GetClientToken(this) == null)
                {
                    CreateAlertDialog(null, localUserMessage);
                }
                else
                {                    
                    // 検温入力種別がオムロン連携の場合は、手入力に強制的に変更する
                    var tempInputType = SharedPreferencesManager.GetTemperatureInputType(this);
                    if (tempInputType == TemperatureInputType.OMRON) 
                    {
                        SharedPreferencesManager.SaveTemperatureInputType(this, TemperatureInputType.Manual);
                    }

                    // アカウントログアウト動作
                    LoginHelper.Logout(this);

                    CreateAlertDialog(null, "You have been logged out.");                    
                }                
            };

            var errorButton = FindViewById(Resource.Id.btnError) as Button;
            errorButton.Click += (a, b) =>
            {
                // Overwrites the stored token with a fixed literal, which later token-based calls
                // will send. Because the token is now non-null, the local-user checks on this
                // screen pass afterwards.
                SharedPreferencesManager.SaveClientToken(this, "clienttoken");
                CreateAlertDialog(null, "ClientTokenを認証エラーにしました。");
            };
        }

        /// <summary>
        /// OK dismisses the dialog first and then runs the callback. Callers use the callback to
        /// chain steps, such as closing the date picker or restarting the app.
        /// </summary>
        private void CreateAlertDialog(string title, string message, System.Action action = null)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            AlertDialog alert = dialog.Create();
            alert.SetTitle(title);
            alert.SetMessage(message);

            alert.SetButton("OK", (s, e) =>
            {
                alert.Dismiss();
                action?.Invoke();
            });
            alert.Show();
        }

        /// <summary>
        /// Chosen when the third argument is a string. OK only dismisses the dialog, while the
        /// second button places toCopy on the clipboard as plain text with a null label.
        /// </summary>
        private void CreateAlertDialog(string title, string message, string toCopy)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            AlertDialog alert = dialog.Create();
            alert.SetTitle(title);
            alert.SetMessage(message);

            alert.SetButton("OK", (s, e) =>
            {
                alert.Dismiss();
            });

            alert.SetButton2("コピー", (s, e) =>
            {
                var clipboardManager = GetSystemService(Context.ClipboardService) as ClipboardManager;
                var clipData = ClipData.NewPlainText(null, toCopy);
                clipboardManager.PrimaryClip = clipData;
            });

            alert.Show();
        }

        /// <summary>
        /// Clears the stored billing fields to empty strings, then runs three steps in sequence.
        /// The background steps fetch the UID for the chosen test token and save both values, then
        /// sync profile and custom profile data. The final UI step sets the merge-complete flag and
        /// offers a restart.
        /// </summary>
        private void ChangeLoginAccount(bool inCharge)
        {
            var clientToken = inCharge ? "YOUR_PAID_TEST_CLIENT_TOKEN" :
                                         "YOUR_FREE_TEST_CLIENT_TOKEN";

            SharedPreferencesManager.SetLunaChargeStatus(this, "");
            SharedPreferencesManager.SetLunaChargeStatus(this, "");
            SharedPreferencesManager.SetLunaChargeType(this, "");
            SharedPreferencesManager.SetLunaChargeStatusLastCheckedDate(this, "");

            Task.Factory.StartNew(() => {
                var logic = new ValneVikLogic(clientToken);
                // The UID is looked up with the newly chosen token before anything is saved, so
                // the stored token and UID change together.
                var uid = logic.GetUidProviderType();

                // ClientTokenとUIDは保存する
                SharedPreferencesManager.SaveClientToken(this, clientToken);
                SharedPreferencesManager.SaveUid(this, uid.Uid); // 保存されているUIDを切り替える
            }).ContinueWith(result1 => {
                var valneVikInfoDao = new ValneVikInfoDao(this);
                var valneVikFacade = new ValneVikFacade(valneVikInfoDao);

                Action<ProfileDto> saveProfileSuccessLogic = profileDto => SharedPreferencesManager.SaveProfileData(this, profileDto);
                Action<CustomProfileDto> saveCustomProfileSuccessLogic = customProfileDto => SharedPreferencesManager.SaveCustomProfileData(this, customProfileDto);

                valneVikFacade.SyncData(NetworkInfoManager.IsValidNetworkStatus(this), saveProfileSuccessLogic, saveCustomProfileSuccessLogic, null);
            }).ContinueWith(result2 => {
                RunOnUiThread(()=>
                {
                    // データ連携後に必ずセットする
                    SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(this, true);
                    var message = inCharge ? "You are logged in with a paid account." : "You are logged in with a non-paid account.";
                    // Pressing OK restarts the app so that the rest of the app runs with the new
                    // account.
                    CreateAlertDialog("", message, ()=> RestartApp());
                });
            });
        }

        /// <summary>
        /// Finish closes this screen. The flags clear the whole task, so SplashActivity starts as
        /// the only activity.
        /// </summary>
        private void RestartApp() 
        {
            Finish();
            Intent intent = new Intent(this, typeof(SplashActivity));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.ClearTask);
            StartActivity(intent);
        }
    }
}
