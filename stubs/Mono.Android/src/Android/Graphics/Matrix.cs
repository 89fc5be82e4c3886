// Stand-in for Android.Graphics.Matrix (Mono.Android): a 2D transform, kept as rotation and translation.
namespace Android.Graphics
{
    public class Matrix : Java.Lang.Object
    {
        internal float Degrees;
        internal float Dx;
        internal float Dy;

        public virtual bool PostRotate(float degrees, float px, float py)
        {
            Degrees += degrees;
            return true;
        }

        public virtual bool PostTranslate(float dx, float dy)
        {
            Dx += dx;
            Dy += dy;
            return true;
        }
    }
}
