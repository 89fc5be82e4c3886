// Stand-in for Android.Views.MeasureSpecMode (Mono.Android).
namespace Android.Views
{
    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1,
        AtMost = 2
    }
}
