// Stand-in for Android.Widget.Switch (Mono.Android).
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }
    }
}
