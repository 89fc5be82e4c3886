// Stand-in for Android.Text.Style.ForegroundColorSpan (Mono.Android).
using Android.Graphics;

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color)
        {
            Color = color;
        }

        internal Color Color { get; }
    }
}
