// Stand-in for Android.Graphics.Point (Mono.Android).
namespace Android.Graphics
{
    public class Point : Java.Lang.Object
    {
        public int X { get; set; }

        public int Y { get; set; }
    }
}
