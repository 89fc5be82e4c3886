// Stand-in for Android.Widget.RelativeLayout (Mono.Android).
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class RelativeLayout : Android.Views.ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }
    }
}
