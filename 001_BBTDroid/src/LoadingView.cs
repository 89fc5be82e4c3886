using System;
using Android.App;
using Android.Content;

namespace BBT.Droid
{
    /// <summary>
    /// Blocking loading spinner for long work such as the sync before logout.
    /// </summary>
    public class LoadingView
    {
        private readonly ProgressDialog progressDialog;

        public LoadingView(Context context)
        {
            progressDialog = new ProgressDialog(context);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.SetCancelable(false);
            progressDialog.SetMessage(context.GetString(Resource.String.common_loading));
        }

        public void Show()
        {
            progressDialog.Show();
        }

        /// <summary>
        /// onDismissed runs once the spinner is closed.
        /// </summary>
        public void Dismiss(Action onDismissed)
        {
            progressDialog.Dismiss();
            onDismissed?.Invoke();
        }
    }
}
