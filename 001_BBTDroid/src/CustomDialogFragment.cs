using System;
using Android.App;
using Android.OS;

namespace BBT.Droid
{
    /// <summary>
    /// Alert built from the Arguments made by CreateBundle. A hosting activity that implements
    /// OnClickListener gets both button taps and a cancel button; any other host only gets the
    /// one button, which closes the dialog.
    /// </summary>
    public class CustomDialogFragment : DialogFragment
    {
        private const string TitleKey = "title";
        private const string BodyKey = "body";
        private const string NoteKey = "note";
        private const string ButtonTextKey = "buttonText";

        public interface OnClickListener
        {
            void OnPositiveButtonClick(object sender, EventArgs e);
            void OnNegativeButtonClick(object sender, EventArgs e);
        }

        public static Bundle CreateBundle(string title, string body, string positiveButtonText)
        {
            return CreateBundle(title, body, null, positiveButtonText);
        }

        /// <summary>
        /// The note is shown under the description, separated by a blank line.
        /// </summary>
        public static Bundle CreateBundle(string title, string description, string note, string buttonText)
        {
            var bundle = new Bundle();
            bundle.PutString(TitleKey, title);
            bundle.PutString(BodyKey, description);
            bundle.PutString(NoteKey, note);
            bundle.PutString(ButtonTextKey, buttonText);
            return bundle;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var listener = Activity as OnClickListener;

            var message = Arguments.GetString(BodyKey);
            var note = Arguments.GetString(NoteKey);
            if (!string.IsNullOrEmpty(note))
            {
                message += "\n\n" + note;
            }

            var builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(Arguments.GetString(TitleKey));
            builder.SetMessage(message);
            builder.SetPositiveButton(Arguments.GetString(ButtonTextKey), (sender, e) => listener?.OnPositiveButtonClick(sender, e));
            if (listener != null)
            {
                builder.SetNegativeButton(Resource.String.cancel, (sender, e) => listener.OnNegativeButtonClick(sender, e));
            }
            return builder.Create();
        }
    }
}
