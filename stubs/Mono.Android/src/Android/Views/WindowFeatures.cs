// Stand-in for Android.Views.WindowFeatures (Mono.Android).
namespace Android.Views
{
    public enum WindowFeatures
    {
        NoTitle = 1
    }
}
