using System;
using Android.App;
using Android.Content;
using Android.OS;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// Tells the user that the ID authorisation is no longer valid. Its only button logs out and
    /// opens the matching log-in-again screen: the invalid-client-token screen for a C003 error
    /// (revoked token and ID), otherwise the screen for users logged out by an auth error.
    /// </summary>
    public class UnauthorizedDialogFragment : DialogFragment
    {
        private const string IsC003ErrorKey = "isC003Error";
        private const string IsFinishActivityKey = "isFinishActivity";
        private const string IsValneVikFlowKey = "isValneVikFlow";

        /// <summary>
        /// isFinishActivity closes the calling screen after the log-in screen opens;
        /// isValneVikFlow ends the ID-link flow the calling screen belongs to.
        /// </summary>
        public void Show(Activity activity, bool isC003Error, bool isFinishActivity, bool isValneVikFlow)
        {
            var arguments = new Bundle();
            arguments.PutBoolean(IsC003ErrorKey, isC003Error);
            arguments.PutBoolean(IsFinishActivityKey, isFinishActivity);
            arguments.PutBoolean(IsValneVikFlowKey, isValneVikFlow);
            Arguments = arguments;
            // The user cannot go on with an invalid authorisation, so only the button closes it.
            Cancelable = false;
            Show(activity.FragmentManager, nameof(UnauthorizedDialogFragment));
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(ValneVikResultHandler.GetDialogTitleForUnauthrized());
            builder.SetMessage(ValneVikResultHandler.GetDialogMessageForUnauthrized());
            builder.SetPositiveButton(Resource.String.unauthorized_dialog_login, (sender, e) => LogoutAndStartLogin());
            return builder.Create();
        }

        private void LogoutAndStartLogin()
        {
            var activity = Activity;

            // As on every logout, OMRON input needs an ID, so input goes back to manual.
            if (SharedPreferencesManager.GetTemperatureInputType(activity) == TemperatureInputType.OMRON)
            {
                SharedPreferencesManager.SaveTemperatureInputType(activity, TemperatureInputType.Manual);
            }
            LoginHelper.Logout(activity);

            if (Arguments.GetBoolean(IsValneVikFlowKey))
            {
                (activity.Application as BbtApplication).IsValneVikFlowing = false;
                BBTCore.MergeFlowDataManager.Release();
            }

            // Both flags make the next ID link take the server's data only (ValneVikAboutUseActivity).
            if (Arguments.GetBoolean(IsC003ErrorKey))
            {
                SharedPreferencesManager.SaveInvalidClientTokenFlag(activity, true);
                InvalidClientTokenActivity.StartNew(activity);
            }
            else
            {
                SharedPreferencesManager.SaveUserLogoutFlag(activity, true);
                SharedPreferencesManager.SaveUserAuthErrorLogoutFlag(activity, true);
                activity.StartActivity(new Intent(activity, typeof(LunaIdLoginForLogoutUserActivity)));
            }

            if (Arguments.GetBoolean(IsFinishActivityKey))
            {
                activity.Finish();
            }
        }
    }
}
