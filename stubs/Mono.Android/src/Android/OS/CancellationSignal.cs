// Stand-in for Android.OS.CancellationSignal (Mono.Android).
namespace Android.OS
{
    public sealed class CancellationSignal : Java.Lang.Object
    {
    }
}
