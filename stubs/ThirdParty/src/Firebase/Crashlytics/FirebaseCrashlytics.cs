// Stand-in for Firebase.Crashlytics.FirebaseCrashlytics (Xamarin.Firebase.Crashlytics): prints what the app hands the crash reporter.
using Android.Host;

namespace Firebase.Crashlytics
{
    public class FirebaseCrashlytics : Java.Lang.Object
    {
        FirebaseCrashlytics()
        {
        }

        public static FirebaseCrashlytics Instance { get; } = new FirebaseCrashlytics();

        public virtual void SetCrashlyticsCollectionEnabled(bool enabled)
        {
            AndroidHost.Current?.Print("crashlytics collection " + (enabled ? "on" : "off"));
        }

        public virtual void SetUserId(string identifier)
        {
            AndroidHost.Current?.Print("crashlytics user " + identifier);
        }

        public virtual void SetCustomKey(string key, string value)
        {
            AndroidHost.Current?.Print("crashlytics key " + key + "=" + value);
        }

        /// <summary>
        /// Only prints; the real reporter keeps log lines for the next crash report.
        /// </summary>
        public virtual void Log(string message)
        {
            AndroidHost.Current?.Print("crashlytics log " + message);
        }
    }
}
