// Stand-in for Android.Media.AudioUsageKind (Mono.Android).
namespace Android.Media
{
    public enum AudioUsageKind
    {
        Media = 1,
        Alarm = 4
    }
}
