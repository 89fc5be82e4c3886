// Stand-in for Android.Media.Stream (Mono.Android).
namespace Android.Media
{
    public enum Stream
    {
        Music = 3,
        Alarm = 4
    }
}
