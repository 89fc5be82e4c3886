/*
 * Watches page loads in the ID deletion web view. When a URL on the configured ID site contains
 * the deletion-complete path, the check clears the app's stored data through LoginHelper, and
 * RestartApp then reopens the app at SplashActivity with the navigation consumed. Every other URL
 * goes to the base client's hook.
 */
using System;
using Android.Content;
using Android.Webkit;

namespace BBT.Droid
{
    public class IDDeletionWebViewClient : BaseWebViewClient
    {
        // 退会完了の判定用フック
        private readonly string hookDeleteSuccess = "userdeletion/back";

        public IDDeletionWebViewClient(Context context) : base(context)
        {
        }

        protected override bool HandleUrlHook(WebView view, string url)
        {
            if (CheckHandleIDDeletionFinish(url))
            {
                RestartApp();
                return true;
            }

            return base.HandleUrlHook(view, url);
        }

        private bool CheckHandleIDDeletionFinish(string url)
        {
            string LINKSiteUrl = Settings.GetStringConfiguration(context, "lnln_id_site_url");
            if (url.ToLower().Contains(LINKSiteUrl) && url.ToLower().Contains(hookDeleteSuccess))
            {
                LoginHelper.CleanAppData(context);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The context must be an Activity for this cast. The activity is finished and
        /// SplashActivity is started with flags that clear the task, so no earlier screen stays on
        /// the back stack.
        /// </summary>
        private void RestartApp()
        {
            ((Android.App.Activity)context).Finish();
            Intent intent = new Intent(context, typeof(SplashActivity));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask | ActivityFlags.ClearTop);
            context.StartActivity(intent);
        }
    }
}
