// Stand-in for Android.Views.WindowManagerFlags (Mono.Android).
namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128
    }
}
