// Stand-in for Android.Widget.CheckBox (Mono.Android).
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }
    }
}
