// Stand-in for Android.Content.ContextWrapper (Mono.Android).
using Android.Runtime;

namespace Android.Content
{
    public class ContextWrapper : Context
    {
        protected ContextWrapper()
        {
        }

        protected ContextWrapper(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
