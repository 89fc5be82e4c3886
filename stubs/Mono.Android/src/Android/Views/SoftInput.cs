// Stand-in for Android.Views.SoftInput (Mono.Android).
namespace Android.Views
{
    [Flags]
    public enum SoftInput
    {
        StateAlwaysVisible = 5,
        AdjustResize = 16
    }
}
