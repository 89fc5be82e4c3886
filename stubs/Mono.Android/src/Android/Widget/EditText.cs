// Stand-in for Android.Widget.EditText (Mono.Android): a text the user types into.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Focusable = true;
        }

        public EditText(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
            Focusable = true;
        }

        internal int Selection { get; private set; }

        public virtual void SetSelection(int index)
        {
            if (index < 0 || index > Text.Length)
            {
                // Throws .NET's IndexOutOfRangeException here; on Android the error arrives as
                // Java.Lang.IndexOutOfBoundsException.
                throw new IndexOutOfRangeException("setSelection(" + index + ") out of bounds for length " + Text.Length);
            }
            Selection = index;
        }
    }
}
