// Stand-in for Android.App.PendingIntentFlags (Mono.Android).
namespace Android.App
{
    [Flags]
    public enum PendingIntentFlags
    {
        Immutable = 67108864,
        UpdateCurrent = 134217728
    }
}
