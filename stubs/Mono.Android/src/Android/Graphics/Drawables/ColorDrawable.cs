// Stand-in for Android.Graphics.Drawables.ColorDrawable (Mono.Android).
namespace Android.Graphics.Drawables
{
    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        /// <summary>
        /// Internal and read-only here, while Android's ColorDrawable lets apps read and set its
        /// color.
        /// </summary>
        internal Color Color { get; }
    }
}
