// Stand-in for Android.Widget.ProgressBar (Mono.Android).
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Not clamped here, unlike Android, which keeps setProgress within its min and max.
        /// </summary>
        public virtual int Progress { get; set; }

        internal int Max { get; private set; } = 100;

        internal override void Apply(XmlAttributeSet attrs)
        {
            base.Apply(attrs);
            Progress = int.TryParse(attrs["progress"], out var progress) ? progress : 0;
            Max = int.TryParse(attrs["max"], out var max) ? max : 100;
        }
    }
}
