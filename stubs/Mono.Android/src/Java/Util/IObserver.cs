// Stand-in for Java.Util.IObserver (Mono.Android).
using Android.Runtime;

namespace Java.Util
{
    public interface IObserver : IJavaObject
    {
        void Update(Observable? o, Java.Lang.Object? arg);
    }
}
