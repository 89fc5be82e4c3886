// Stand-in for Android.Content.PM.PackageInfoFlags (Mono.Android).
namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        MetaData = 0x80
    }
}
