// Stand-in for Android.OS.ParcelableWriteFlags (Mono.Android).
namespace Android.OS
{
    [Flags]
    public enum ParcelableWriteFlags
    {
        None = 0,
        ReturnValue = 1
    }
}
