/*
 * Lets the user turn passcode protection on or off with a single switch, keeping the switch in
 * step with whether an encrypted passcode is stored. Turning it on opens PasscodeInputActivity for
 * a result. On success the encrypted passcode is saved and a dialog offers to mail the plain
 * passcode. Turning it off asks for confirmation before clearing the stored value. Because the
 * code also sets the switch itself, in OnResume and in the dialog handlers, three one-shot flags
 * tell the change handler to skip exactly one such programmatic change instead of treating it as a
 * user tap.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using static Android.Widget.CompoundButton;

namespace BBT.Droid
{
    [Activity(Name = "bbt.droid.PasscodeSettingActivity", Label = "@string/passcode_setting_title", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Theme = "@style/CustomActivityTheme")]
    public class PasscodeSettingActivity : BaseActivity
    {
        /// <summary>
        /// Ids for the managed dialogs built in OnCreateDialog; ShowDialog, RemoveDialog and
        /// DismissDialog must all pass these same values.
        /// </summary>
        private const int LaunchMailerDialogId = 1000;
        private const int UnlockCheckDialogId = 1001;

        /// <summary>
        /// Plain passcode returned by the input screen, kept only so the completion dialog's mail
        /// button can put it in the message body.
        /// </summary>
        private string inputedPasscode;

        /// <summary>
        /// True until OnResume has applied the first switch state; if that sets Checked to true,
        /// the resulting change event is consumed by this flag rather than reopening the input
        /// screen.
        /// </summary>
        private bool isInitialize = true;

        /// <summary>
        /// Set when the input screen is cancelled; OnResume then puts the switch back to off, and
        /// the change handler skips that one event.
        /// </summary>
        private bool settingCanceled;

        /// <summary>
        /// Set when the user declines turning the passcode off; the handler re-checks the switch,
        /// and the one change event this causes is skipped.
        /// </summary>
        private bool unlockCheckDialogCanceled;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_passcode_setting);

            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.setting_title);

            var passcodeSwitch = FindViewById<Switch>(Resource.Id.SwitchUsePasscode);
            // Each flag is cleared as it is consumed, so it suppresses only one event. Example: on
            // a first launch with a stored passcode, OnResume moves the switch from false to true,
            // this hits the isInitialize branch, and nothing else happens.
            passcodeSwitch.CheckedChange += delegate
            {

                if (settingCanceled)
                {
                    settingCanceled = false;
                    return;
                }

                if (isInitialize)
                {
                    isInitialize = false;
                    return;
                }

                if (unlockCheckDialogCanceled)
                {
                    unlockCheckDialogCanceled = false;
                    return;
                }

                // Checked here means the user just turned the switch on, so a passcode must be
                // entered; unchecked means the user turned it off and must confirm.
                if (passcodeSwitch.Checked)
                {
                    GATrackEvent("設定", "クリック", "パスコード設定_on", 1);
                    StartActivityForResult(typeof(PasscodeInputActivity), 0);
                }
                else {
                    GATrackEvent("設定", "クリック", "パスコード設定_off", 1);
                    ShowDialog(UnlockCheckDialogId);
                }
            };
        }

        protected override void OnResume()
        {
            base.OnResume();

            var passcodeSwitch = FindViewById<Switch>(Resource.Id.SwitchUsePasscode);

            // Setting Checked fires CheckedChange only when the value actually differs, which is
            // why each flag can count on exactly one event per restore.
            passcodeSwitch.Checked = SharedPreferencesManager.GetEncryptedPasscode(ApplicationContext) != null;

            // With no stored passcode the switch stays off and no event fires, so the handler
            // would never clear isInitialize; it is cleared here so the next real tap is not
            // ignored.
            if (isInitialize && !passcodeSwitch.Checked)
            {
                isInitialize = false;
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the home item finishes the activity, but true is returned for every item, so no
            // item is passed on.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }

            return true;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {

            // This runs before OnResume; after Ok a passcode is stored, so OnResume leaves the
            // switch on and no new event fires.
            if (resultCode == Result.Ok)
            {
                inputedPasscode = data.GetStringExtra("passcode");

                //暗号化したパスコードをSharedPreferencesに保存やで
                SharedPreferencesManager.SaveEncryptedPasscode(ApplicationContext, PasscodeManager.GetNewEncryptPasscode(ApplicationContext, inputedPasscode));
                ShowDialog(LaunchMailerDialogId);
            }
            // Other result codes change nothing. Canceled means OnResume will flip the switch back
            // to off, and that flip must be ignored.
            if (resultCode == Result.Canceled)
            {
                settingCanceled = true;
            }
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            Dialog dialog;

            switch (id)
            {
                case LaunchMailerDialogId:
                    CustomDialog launchMailerDialog = new CustomDialog(this)
                    {
                        Title = GetString(Resource.String.dialog_caution_title),
                        Text = GetString(Resource.String.passscode_setting_complete_dialog_message),
                        NegativeText = GetString(Resource.String.dialog_cancel),
                    };
                    // RemoveDialog drops the cached dialog, so the next ShowDialog with this id
                    // builds it again through this method.
                    launchMailerDialog.ClickNegative += delegate {
                        GATrackEvent("設定", "クリック", "パスコード設定完了ダイアログ_キャンセル", 1);
                        RemoveDialog(LaunchMailerDialogId);
                    };
                    launchMailerDialog.PositiveText = GetString(Resource.String.dialog_sendmail);
                    launchMailerDialog.ClickPositive += delegate {
                        GATrackEvent("設定", "クリック", "パスコード設定完了ダイアログ_メール", 1);
                        // A mailto: with no address lets the user pick the recipient; the plain
                        // passcode becomes the message text.
                        var intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:"));
                        intent.PutExtra(Intent.ExtraText, inputedPasscode);
                        
                        StartActivity(intent);
                        RemoveDialog(LaunchMailerDialogId);
                    };
                    dialog = launchMailerDialog;
                    break;
                case UnlockCheckDialogId:
                    CustomDialog cancelCheckDialog = new CustomDialog(this)
                    {
                        Title = GetString(Resource.String.info_title),
                        Text = GetString(Resource.String.passcode_check_unlock_message),
                        NegativeText = GetString(Resource.String.dialog_no),
                    };
                    // The passcode is still saved, so restoring the switch from storage turns it
                    // back on; the flag set first makes the handler ignore that change.
                    cancelCheckDialog.ClickNegative += delegate
                    {
                        GATrackEvent("設定", "クリック", "パスコード設定offダイアログ_キャンセル", 1);
                        unlockCheckDialogCanceled = true;
                        var passSwitch = FindViewById<Switch>(Resource.Id.SwitchUsePasscode);
                        passSwitch.Checked = SharedPreferencesManager.GetEncryptedPasscode(ApplicationContext) != null;
                        // DismissDialog hides the dialog but keeps the instance for the next
                        // ShowDialog with this id.
                        DismissDialog(UnlockCheckDialogId);
                    };
                    cancelCheckDialog.PositiveText = GetString(Resource.String.dialog_ok);
                    cancelCheckDialog.ClickPositive += delegate
                    {
                        GATrackEvent("設定", "クリック", "パスコード設定offダイアログ_OK", 1);
                        // Clearing the value makes the switch read as off, which it already is, so
                        // no change event fires and no flag is needed.
                        SharedPreferencesManager.SaveEncryptedPasscode(ApplicationContext, null);
                        var passSwitch = FindViewById<Switch>(Resource.Id.SwitchUsePasscode);
                        passSwitch.Checked = SharedPreferencesManager.GetEncryptedPasscode(ApplicationContext) != null;
                        DismissDialog(UnlockCheckDialogId);
                    };
                    dialog = cancelCheckDialog;
                    break;
                default:
                    // Unknown ids fall back to the base activity.
                    dialog = base.OnCreateDialog(id, args);
                    break;
            }
            return dialog;
        }

    }
}
