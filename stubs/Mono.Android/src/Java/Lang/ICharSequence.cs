// Stand-in for Java.Lang.ICharSequence (Mono.Android).
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject
    {
        int Length();
    }
}
