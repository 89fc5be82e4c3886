// Stand-in placeholder for namespace Android.Graphics.Drawables.Shapes (Mono.Android): the app imports it and takes nothing from it.
namespace Android.Graphics.Drawables.Shapes
{
    public class OvalShape : Java.Lang.Object
    {
    }
}
