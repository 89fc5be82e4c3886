// Stand-in for Android.Media.RingtoneType (Mono.Android).
namespace Android.Media
{
    [Flags]
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4,
        All = 7
    }
}
