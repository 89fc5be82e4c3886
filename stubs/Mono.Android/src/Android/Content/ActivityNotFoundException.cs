// Stand-in for Android.Content.ActivityNotFoundException (Mono.Android): what StartActivity throws when no app takes the intent; the host always has one, so it never throws it.
namespace Android.Content
{
    public class ActivityNotFoundException : Java.Lang.Exception
    {
    }
}
