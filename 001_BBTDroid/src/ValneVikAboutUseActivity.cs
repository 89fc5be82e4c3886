/*
 * Shows an introductory screen that also receives an authentication callback through its VIEW
 * intent filter and stores the client token carried in it. The token is saved from both OnCreate
 * and OnNewIntent, because with SingleTask a callback into an instance that already exists arrives
 * through OnNewIntent instead of a new OnCreate. Every OnResume asks ValneVikFacade whether
 * menstruation data needs repair. An error result opens a retry dialog, and a needed repair opens
 * a dialog that leads either to the repair screen or to the cancel-login screen. The start button
 * picks the sync loading type from the logout and invalid-token flags, and a back press restarts
 * the task at the splash screen with an exit extra.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Net;
using BBT.Droid;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// Exported together with the VIEW/BROWSABLE filter lets an outside link with the custom scheme
    /// reach this activity, and SingleTask routes a repeat callback to the running instance.
    /// </summary>
    [Activity(Label = "", Theme = "@style/CustomActivityTheme", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden, LaunchMode = LaunchMode.SingleTask, AllowTaskReparenting = true, Exported = true)]
    [IntentFilter(new[] { "android.intent.action.VIEW" }, Categories = new[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" }, DataScheme = "obterix")]
    public class ValneVikAboutUseActivity : BaseActivity
    {
        // Both dialog ids go through ShowDialog, which calls OnCreateDialog with the bundle that
        // carries the facade result.
        private const int NeedRepairNotifyDialogId = 100;
        private const int ErrorDialogId = 101;

        public static Intent MakeDataRepairIntent(Context context)
        {
            Intent intent = new Intent(context, typeof(ValneVikAboutUseActivity));
            // ClearTop finishes any activities stacked above an existing instance, so this screen
            // comes back to the front instead of a second copy being pushed.
            intent.SetFlags(ActivityFlags.ClearTop);
            return intent;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.valnevik_about_use_layout);

            Title = GetString(Resource.String.valnevik_about_use_title);


            // Read once and captured by the start button closure, before SaveClientToken at the
            // end of OnCreate resets both flags, so it reflects the state before any token in the
            // launching intent is stored.
            bool getFromValneVikOnly = SharedPreferencesManager.GetUserLogoutFlag(this)
                || SharedPreferencesManager.GetInvalidClientTokenFlag(this);

            var linkBtn = FindViewById<Button>(Resource.Id.check_use_notes_button);
            linkBtn.Click += delegate
            {
                GATrackEvent("チュートリアル", "クリック", "チュートリアル_利用にあたって_よくある質問", 1);
                string pathSettingKey = "valneVik_login_about_faq_url";
                // The FAQ address comes from configuration, not from a constant, and reaches the
                // web view through the "path" extra.
                var url = Settings.GetStringConfiguration(this.ApplicationContext, pathSettingKey);
                Intent intent = new Intent(this, typeof(InquiryFormWebViewActivity));
                intent.PutExtra("path", url);
                intent.PutExtra("title", "よくある質問");
                StartActivity(intent);
            };

            var startButton = FindViewById<Button>(Resource.Id.start_Link_button);
            startButton.Click += delegate
            {
                GATrackEvent("チュートリアル", "クリック", "チュートリアル_利用にあたって_利用を開始", 1);
                // A user who logged out or holds an invalid token only pulls data from ValneVik;
                // everyone else goes through the CheckData loading path.
                if (getFromValneVikOnly)
                {
                    Intent intent = ValneVikSyncLoadingActivity.MakeIntent(this, ValneVikSyncLoadingActivity.LoadingType.GetFromValneVik);

                    // NoHistory keeps the loading screen out of the back stack once the user
                    // leaves it.
                    intent.SetFlags(ActivityFlags.NoHistory);
                    StartActivity(intent);
                }
                else
                {
                    Intent intent = ValneVikSyncLoadingActivity.MakeIntent(this, ValneVikSyncLoadingActivity.LoadingType.CheckData);
                    intent.SetFlags(ActivityFlags.NoHistory);
                    StartActivity(intent);
                }
            };

            SaveClientToken(this.Intent);

            // Set again in OnNewIntent, so the flag is true after each fresh launch and after each
            // redelivered callback.
            this.BbtApplication.IsValneVikFlowing = true;
        }
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            SaveClientToken(intent);
            this.BbtApplication.IsValneVikFlowing = true;
        }
        protected override void OnResume()
        {
            base.OnResume();

            //再取り込みフローにﾌﾗｸﾞが立ってれば消す。
            MergeFlowDataManager.Instance.Data.IsMegeFlowFromLastConfirm = false;

            // Runs on every resume, so the repair or error dialog can show again each time the
            // user returns here.
            ExecuteDataRepairAndErrorHandling();
        }

        private void ExecuteDataRepairAndErrorHandling()
        {

            BBTCore.ValneVikFacade facade
                = new BBTCore.ValneVikFacade(new ValneVikInfoDao(this.ApplicationContext));
            // The initial Success is always overwritten through the out parameter of the facade
            // call.
            BBTCore.ValneVikExecuteResult result = BBTCore.ValneVikExecuteResult.Success;

            bool isNeedDataRepair = facade.IsNeedMenstruationDataRepair(out result);

            // A failed check takes priority, so the repair dialog appears only when the check
            // succeeded and reported a needed repair.
            if (!BBTCore.ValneVikResultHandler.IsSuccess(result))
            {

                Bundle bundle = new Bundle();
                // The enum is stored as an int because a Bundle cannot hold it directly, and
                // OnCreateDialog casts it back.
                bundle.PutInt("valneVikExecuteResult", (int)result);
                ShowDialog(ErrorDialogId, bundle);
            }
            else if (isNeedDataRepair)
            {
                Bundle bundle = new Bundle();
                bundle.PutInt("valneVikExecuteResult", (int)result);
                ShowDialog(NeedRepairNotifyDialogId, bundle);
            }
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {

            Dialog ret = null;
            if (id == NeedRepairNotifyDialogId)
            {
                var dialog = new CustomDialog(this);
                // Not cancelable, so the user must pick one of the buttons before continuing.
                dialog.SetCancelable(false);

                var result = (BBTCore.ValneVikExecuteResult)args.GetInt("valneVikExecuteResult");
                dialog.Title = BBTCore.ValneVikResultHandler.GetDialogTitleForDataRepair(result);
                dialog.Text = GetString(Resource.String.valnevik_data_repair_notify_dialog_msg);
                dialog.PositiveText = GetString(Resource.String.valnevik_data_sync_do_sync_do_now);
                dialog.NegativeText = GetString(Resource.String.valnevik_data_sync_do_sync_do_later);
                dialog.ClickPositive += (a, b) =>
                {
                    // RemoveDialog drops the cached dialog, so the next ShowDialog with this id
                    // builds a new one from fresh bundle args instead of reusing this one.
                    RemoveDialog(id);
                    StartActivity(typeof(ValneVikMergeMenstruationDataRepairActivity));
                };
                dialog.ClickNegative += (a, b) =>
                {
                    RemoveDialog(id);
                    // The repair extra makes the cancel screen show its extra data-repair message.
                    var intent = ValneVikCancelLoginFlowActivity.MakeDataRepairIntent(this);
                    StartActivity(intent);
                };
                ret = dialog;

            }
            else if (id == ErrorDialogId)
            {
                var dialog = new CustomDialog(this);
                dialog.SetCancelable(false);

                var result = (BBTCore.ValneVikExecuteResult)args.GetInt("valneVikExecuteResult");
                dialog.Title = BBTCore.ValneVikResultHandler.GetDialogTitleForDataRepair(result);
                dialog.Text = BBTCore.ValneVikResultHandler.GetDialogMessageForDataRepair(result);
                dialog.NegativeText = GetString(Resource.String.valnevik_data_sync_do_error_retry);
                // The only button acts as a retry. It re-runs the check, which can show this same
                // dialog again if the error persists.
                dialog.ClickNegative += (a, b) =>
                {
                    RemoveDialog(id);
                    ExecuteDataRepairAndErrorHandling();
                };
                ret = dialog;
            }
            else
            {
                ret = base.OnCreateDialog(id, args);
            }

            return ret;
        }

        public override void OnBackPressed()
        {
            Intent intent = new Intent(this, typeof(SplashActivity));
            intent.PutExtra(SplashActivity.ExtraKeyExit, true);
            // NewTask with ClearTask empties the whole task, so the splash screen becomes its only
            // activity before it handles the exit extra.
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask | ActivityFlags.ClearTask);
            // isStartActivity is set to false only around this StartActivity call, and its earlier
            // value is restored right after.
            var tmpStart = (Application as BbtApplication).isStartActivity;
            (Application as BbtApplication).isStartActivity = false;
            StartActivity(intent);
            (Application as BbtApplication).isStartActivity = tmpStart;
        }

        private void SaveClientToken(Intent intent)
        {
            // Only VIEW intents are handled. Launches through MakeDataRepairIntent or plain starts
            // carry no such action and leave the stored token untouched.
            if (Intent.ActionView.Equals(intent.Action))
            {
                var CLIENT_TOKEN_PARAM = "client_token";
                var callbackAuthHost = "authcallback";
                var scheme = "obterix";

                Android.Net.Uri uri = intent.Data;
                // Both the scheme and the host must match. A VIEW link with any other host is
                // ignored.
                if (uri != null && uri.Scheme == scheme && uri.Host == callbackAuthHost)
                {
                    // The token is taken from the query string of the callback URI by the
                    // "client_token" parameter name.
                    string clientToken = BBTCore.UriUtils.ExtractsParamFromQuery(uri.Query, CLIENT_TOKEN_PARAM);
                    SharedPreferencesManager.SaveClientToken(this.ApplicationContext, clientToken);
                    // A newly stored token clears the invalid-token and logout flags. A restart of
                    // this screen then takes the CheckData path instead of the
                    // GetFromValneVik-only path.
                    SharedPreferencesManager.SaveInvalidClientTokenFlag(this.ApplicationContext, false);
                    SharedPreferencesManager.SaveUserLogoutFlag(this, false);
                    SetUid(clientToken);
                    // Once a real token is stored, any temporary uid that was created at logout is
                    // removed.
                    if (!String.IsNullOrEmpty(SharedPreferencesManager.GetTemporaryUid(this.ApplicationContext)))
                    {
                        SharedPreferencesManager.DeleteTemporaryUid(this.ApplicationContext);
                    }

                    SharedPreferencesManager.SaveInduceValneVikCompleteFlag(this, true);
                }
            }
        }
    }
}
