// Stand-in for Android.Runtime.IJavaObject (Mono.Android): an object with a Java handle.
using Java.Interop;

namespace Android.Runtime
{
    public interface IJavaObject : IJavaPeerable
    {
        nint Handle { get; }
    }
}
