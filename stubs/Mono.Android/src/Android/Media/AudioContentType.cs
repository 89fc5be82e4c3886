// Stand-in for Android.Media.AudioContentType (Mono.Android).
namespace Android.Media
{
    public enum AudioContentType
    {
        Music = 2,
        Sonification = 4
    }
}
