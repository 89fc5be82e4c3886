// Stand-in for Android.Content.PM.ApplicationInfo (Mono.Android).
namespace Android.Content.PM
{
    public class ApplicationInfo : Java.Lang.Object
    {
        public int Uid { get; set; }
    }
}
