// Stand-in for Android.Views.Display (Mono.Android): the host's screen size.
using Android.Graphics;
using Android.Host;

namespace Android.Views
{
    public class Display : Java.Lang.Object
    {
        internal Display()
        {
        }

        public virtual void GetSize(Point outSize)
        {
            var metrics = AndroidHost.Current.Resources.DisplayMetrics;
            outSize.X = metrics.WidthPixels;
            outSize.Y = metrics.HeightPixels;
        }
    }
}
