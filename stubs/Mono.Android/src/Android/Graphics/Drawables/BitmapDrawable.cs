// Stand-in for Android.Graphics.Drawables.BitmapDrawable (Mono.Android).
namespace Android.Graphics.Drawables
{
    public class BitmapDrawable : Drawable
    {
        /// <summary>
        /// Internal here, unlike Mono.Android's public BitmapDrawable constructors.
        /// </summary>
        internal BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }
}
