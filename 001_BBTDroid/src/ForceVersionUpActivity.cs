/*
 * Holds the user on a forced update prompt. OnCreate hides the action bar and requests dialog
 * VersionUpDialogId, which OnCreateDialog builds as a non-cancelable dialog. Its positive button
 * logs a tap and clears the application's isStartActivity flag. It then opens the store address
 * from configuration with a VIEW intent.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;

namespace BBT.Droid
{
    /// <summary>
    /// 強制アップデートの画面.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize), Theme = "@style/CustomActivityTheme")]
    public class ForceVersionUpActivity : BaseActivity
    {
        /// <summary>
        /// Id passed to ShowDialog and matched in OnCreateDialog; any other id falls through to the
        /// base implementation.
        /// </summary>
        private const int VersionUpDialogId = 1;

        /// <summary>
        /// 作成時.
        /// </summary>
        /// <param name="bundle">Bundle</param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ForceVersionUp);

            this.ActionBar.Hide();
            this.ShowDialog(VersionUpDialogId);
        }

        /// <summary>
        /// ダイアログ作成時.
        /// </summary>
        /// <param name="id">ダイアログのid</param>
        /// <param name="args">引数</param>
        /// <returns>ダイアログ</returns>
        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            Dialog dialog;
            if (id == VersionUpDialogId)
            {
                CustomDialog customDialog = new CustomDialog(this)
                {
                    Title = this.GetString(Resource.String.version_up_title),
                    Text = this.GetString(Resource.String.version_up_message),
                    PositiveText = this.GetString(Resource.String.version_up_ok),
                };
                // Not cancelable, so the back key cannot dismiss the prompt and the positive
                // button is the only action left.
                customDialog.SetCancelable(false);
                customDialog.ClickPositive += (a, b) =>
                {
                    this.GATrackEvent("dialog", "tap", "forced_update");

                    ((BbtApplication)this.Application).isStartActivity = false;
                    string url = Settings.GetStringConfiguration(this.ApplicationContext, "market_url");
                    Intent intent = new Intent();
                    intent.SetAction("android.intent.action.VIEW");
                    intent.SetData(Android.Net.Uri.Parse(url));
                    this.StartActivity(intent);
                };
                customDialog.TitleSize = 18;
                dialog = customDialog;
                // The impression is logged when the dialog is built. With managed dialogs, Android
                // calls OnCreateDialog once per id and reuses the result, so later displays of the
                // same dialog are not logged again.
                this.GATrackEvent("dialog", "impression", "forced_update");

            }
            else
            {
                dialog = base.OnCreateDialog(id, args);
            }
            return dialog;
        }
    }
}
