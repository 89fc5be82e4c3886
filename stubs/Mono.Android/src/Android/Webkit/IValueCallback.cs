// Stand-in for Android.Webkit.IValueCallback (Mono.Android).
using Android.Runtime;

namespace Android.Webkit
{
    public interface IValueCallback : IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object? value);
    }
}
