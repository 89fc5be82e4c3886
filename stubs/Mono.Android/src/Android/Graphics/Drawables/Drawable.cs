// Stand-in for Android.Graphics.Drawables.Drawable (Mono.Android): a drawable, known by its resource name.
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        internal string? Name { get; set; }
    }
}
