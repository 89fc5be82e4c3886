// Stand-in for Java.Util.IEventListener (Mono.Android).
using Android.Runtime;

namespace Java.Util
{
    public interface IEventListener : IJavaObject
    {
    }
}
