// Stand-in for Android.Content.PM.ScreenOrientation (Mono.Android).
namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
        Behind = 3
    }
}
