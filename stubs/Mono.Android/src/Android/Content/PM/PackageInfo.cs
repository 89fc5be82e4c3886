// Stand-in for Android.Content.PM.PackageInfo (Mono.Android).
namespace Android.Content.PM
{
    public class PackageInfo : Java.Lang.Object
    {
        public string? VersionName { get; set; }

        public int VersionCode { get; set; }

        public long LongVersionCode { get; set; }
    }
}
