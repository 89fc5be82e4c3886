// Stand-in for Android.Runtime.AndroidEnvironment (Mono.Android): the host raises UnhandledExceptionRaiser when the app throws on the UI thread.
namespace Android.Runtime
{
    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs>? UnhandledExceptionRaiser;

        internal static bool Raise(Exception e)
        {
            var args = new RaiseThrowableEventArgs(e);
            UnhandledExceptionRaiser?.Invoke(null, args);
            return args.Handled;
        }
    }
}
