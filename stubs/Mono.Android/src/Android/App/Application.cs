// Stand-in for Android.App.Application (Mono.Android): the app's process-wide context; the host creates the [Application] class and calls OnCreate.
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        public Application(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual void OnCreate()
        {
        }
    }
}
