using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace BBT.Droid
{
    /// <summary>
    /// Passcode entry. Opened for result by PasscodeSettingActivity it asks for a new passcode twice
    /// and returns it in the "passcode" extra; opened with "passcode_unlock" it locks the app until
    /// the stored passcode is entered.
    /// </summary>
    [Activity(Label = "@string/passcode_setting_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/CustomActivityTheme")]
    public class PasscodeInputActivity : BaseActivity
    {
        public enum PasscodeState
        {
            Input,
            Confirm,
            Unlock
        }

        /// <summary>
        /// Read by BaseActivity.DoProcessFromBackground: in Unlock the return chain is not run here.
        /// </summary>
        public PasscodeState passcodeState;

        private string firstPasscode;
        private TextView messageView;
        private EditText passcodeEdit;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.passcode_input);

            passcodeState = Intent.GetBooleanExtra("passcode_unlock", false) ? PasscodeState.Unlock : PasscodeState.Input;
            messageView = FindViewById<TextView>(Resource.Id.passcode_input_message);
            passcodeEdit = FindViewById<EditText>(Resource.Id.passcode_input_edit);
            FindViewById<Button>(Resource.Id.passcode_input_ok).Click += (sender, e) => OnPasscodeEntered();
        }

        private void OnPasscodeEntered()
        {
            string passcode = passcodeEdit.Text;
            passcodeEdit.Text = "";
            if (string.IsNullOrEmpty(passcode))
            {
                return;
            }

            switch (passcodeState)
            {
                case PasscodeState.Unlock:
                    // The screen below resumes with its passcode flag set and runs the rest of the
                    // return chain; the starts CheckPassCode blocked go through again.
                    if (PasscodeManager.IsCorrectPasscode(ApplicationContext, passcode))
                    {
                        ((BbtApplication)Application).isStartActivity = false;
                        Finish();
                    }
                    else
                    {
                        messageView.Text = GetString(Resource.String.passcode_input_wrong);
                    }
                    break;
                case PasscodeState.Input:
                    firstPasscode = passcode;
                    passcodeState = PasscodeState.Confirm;
                    messageView.Text = GetString(Resource.String.passcode_input_confirm);
                    break;
                case PasscodeState.Confirm:
                    if (passcode == firstPasscode)
                    {
                        var data = new Intent();
                        data.PutExtra("passcode", passcode);
                        SetResult(Result.Ok, data);
                        Finish();
                    }
                    else
                    {
                        passcodeState = PasscodeState.Input;
                        messageView.Text = GetString(Resource.String.passcode_input_mismatch);
                    }
                    break;
            }
        }

        /// <summary>
        /// Back cancels the set-up (Result.Canceled) but does not pass the lock.
        /// </summary>
        public override void OnBackPressed()
        {
            if (passcodeState != PasscodeState.Unlock)
            {
                base.OnBackPressed();
            }
        }
    }
}
