/*
 * Shows the policy text on first launch, records the user's consent and then moves on to
 * StartSettingActivity. Pressing the button saves the permission and completion flags, enables
 * tracking through GAManager and logs an event before navigating. While the screen is being
 * created it also handles notifications. On Android 13 and later it asks for the runtime
 * notification permission if that is not yet granted. On older versions, which have no such
 * permission, it checks whether notifications are enabled and offers to open the system settings.
 * If the launching intent carries a true "startup" extra, DoProcessFromBackground is called as
 * well.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text.Method;
using Android.Widget;
using Android.Util;
using System;
using Permission = Android.Content.PM.Permission;
using AndroidX.Core.Content;
using AndroidX.Core.App;

namespace BBT.Droid
{
    [Activity(Label = "@string/permission_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/CustomActivityTheme")]
    public class PermissionActivity : BaseActivity, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        /// <summary>
        /// This is the array form that RequestPermissions needs; it holds one entry, so the result
        /// callback only looks at index 0.
        /// </summary>
        readonly string[] PERMISSIONS_NOTIFICATION =
        {
            Manifest.Permission.PostNotifications
        };

        //Id to identify notification permission request
        const int PERMISSION_NOTIFICATION_REQUEST_CODE = 112;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_permission);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.title02);

            var textView = FindViewById<TextView>(Resource.Id.policysummaryText);
            // LinkMovementMethod makes links in the text tappable and lets the text scroll.
            textView.MovementMethod = LinkMovementMethod.Instance;

            var policyText1 = GetString(Resource.String.policymain_about_ios);
            var policyText2 = GetString(Resource.String.com_bbt_policy_2_2_2);

            // The two policy strings are joined with blank lines and a fixed heading line between
            // them.
            var policyText = policyText1 + "\n\n\n別紙\n" + policyText2;

            textView.Text = policyText;

            var button = FindViewById<Button>(Resource.Id.permissiondecideBtn);
            button.Click += delegate {

                // Both flags are stored first, so the consent is saved before tracking starts and
                // before the event below is sent.
                SharedPreferencesManager.SaveGAPermission(ApplicationContext, true);
                SharedPreferencesManager.SavePermissionCompleteFlag(ApplicationContext, true);
                // 初回ダイアログを利用で統計開始
                GAManager.GetInstance(this).SettingAppTracking(true);

                GATrackEvent("初回起動", "クリック", "初回起動_同意して利用", 1);
                StartNextActivity();
            };

            // There are three cases. API 33 and later without the permission requests it. Below
            // 33, the app-wide notification switch is checked. API 33 and later with the
            // permission already granted does nothing.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu && ContextCompat.CheckSelfPermission(this, Manifest.Permission.PostNotifications) != Permission.Granted)
            {
                RequestNotificationPermission();
            }
            else if (Build.VERSION.SdkInt < BuildVersionCodes.Tiramisu)
            {
                CheckNotificationPermission();
            }

            // This runs whatever the notification outcome; the permission request and the dialog
            // are asynchronous, so it does not wait for them.
            CheckStartUp();         
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Cleared each time this screen comes to the front.
            this.BbtApplication.IsValneVikFlowing = false;
        }

        private void StartNextActivity()
        {
            StartActivity(typeof(StartSettingActivity));
        }

        private void CheckStartUp() {
            // The extra defaults to false, so intents without it skip the background processing.
            var isStartUp = Intent.GetBooleanExtra("startup", false);
            if (!isStartUp) return;
            DoProcessFromBackground();
        }

        // 通知用のパミッション確認
        private void CheckNotificationPermission() {
            // 通知がOFFになっている場合はユーザーにダイアログ表示
            if (!NotificationManagerCompat.From(ApplicationContext).AreNotificationsEnabled())
            {
                // ダイアログに通知をONにするように促し, ダイアログのOKPositiveボタンが押された場合端末設定に移動
                var dialog = new CustomDialog(this);
                dialog.Text = GetString(Resource.String.notification_off_title);
                dialog.PositiveText = GetString(Resource.String.dialog_ok);
                dialog.ClickPositive += delegate
                {
                    OpenNotificationSetting();
                    dialog.Dismiss();
                };
                dialog.NegativeText = GetString(Resource.String.dialog_no);
                dialog.ClickNegative += delegate
                {
                    dialog.Dismiss();
                };
                // Shown directly rather than through ShowDialog, so the activity's managed dialog
                // handling does not recreate it.
                dialog.Show();
            }
        }

        // 端末の通知設定画面に移動
        private void OpenNotificationSetting()
        {
            var intent = new Intent();
            // From API 26 the platform extra key is used; earlier versions get the same action
            // with app_package and app_uid extras instead.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                intent.SetAction(Android.Provider.Settings.ActionAppNotificationSettings);
                intent.PutExtra(Android.Provider.Settings.ExtraAppPackage, PackageName);
            }
            else
            {
                intent.SetAction(Android.Provider.Settings.ActionAppNotificationSettings);
                intent.PutExtra("app_package", PackageName);
                intent.PutExtra("app_uid", ApplicationInfo.Uid);
            }
            StartActivity(intent);
        }
        
        // 通知パーミッションのコールバック
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // Only the notification request code is handled, and its outcome is only logged;
            // nothing else on this screen depends on it.
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (requestCode == PERMISSION_NOTIFICATION_REQUEST_CODE)
            {
                // An empty result array, as when the request is interrupted, is logged as not
                // granted.
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    Log.Info("NotificationPermission", "granted");
                }
                else
                {
                    Log.Info("NotificationPermission", "not granted");
                }
            }
        }
        
        // 通知パーミッションリクエスト
        public void RequestNotificationPermission()
        {
            // When the system reports that a rationale should be shown, no request is made and no
            // rationale is displayed here, so the permission stays as it was.
            if (!ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.PostNotifications))
            {
                //Finally request permission
                ActivityCompat.RequestPermissions(this, PERMISSIONS_NOTIFICATION, PERMISSION_NOTIFICATION_REQUEST_CODE);
            }
        }
    }
}
