// Stand-in for Android.App.ProgressDialog (Mono.Android): a dialog with a message and a spinner.
using Android.Content;

namespace Android.App
{
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }

        internal ProgressDialogStyle Style { get; private set; }

        public virtual void SetProgressStyle(ProgressDialogStyle style)
        {
            Style = style;
        }
    }
}
