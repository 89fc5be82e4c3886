// Stand-in for Android.Graphics.Canvas (Mono.Android): drawing is not rendered.
namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        internal Bitmap Bitmap { get; }

        public virtual void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint? paint)
        {
        }

        public virtual void DrawBitmap(Bitmap bitmap, float left, float top, Paint? paint)
        {
        }

        public virtual void DrawColor(Color color, PorterDuff.Mode mode)
        {
        }
    }
}
