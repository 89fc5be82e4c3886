// Stand-in for Android.App.ProgressDialogStyle (Mono.Android).
namespace Android.App
{
    public enum ProgressDialogStyle
    {
        Spinner = 0,
        Horizontal = 1
    }
}
