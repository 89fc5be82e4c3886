// Stand-in for Android.Runtime.JNINativeWrapper (Mono.Android): there is no JVM to call back through, so a delegate stays as it is.
namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }
}
