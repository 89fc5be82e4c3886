// Stand-in for Android.Widget.FrameLayout (Mono.Android).
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class FrameLayout : Android.Views.ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }
    }
}
