// Stand-in for Android.Widget.LinearLayout (Mono.Android): a row or column of views.
using Android.Content;
using Android.Host;
using Android.Util;

namespace Android.Widget
{
    public class LinearLayout : Android.Views.ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public virtual Orientation Orientation { get; set; }

        internal override void Apply(XmlAttributeSet attrs)
        {
            base.Apply(attrs);
            Orientation = attrs["orientation"] == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
        }

        public new class LayoutParams : Android.Views.ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}
