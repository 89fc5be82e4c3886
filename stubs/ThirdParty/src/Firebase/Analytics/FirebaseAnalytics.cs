// Stand-in for Firebase.Analytics.FirebaseAnalytics (Xamarin.Firebase.Analytics): keeps the user id and properties and prints what the app logs while collection is on.
using Android.Content;
using Android.Host;
using Android.OS;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        readonly Dictionary<string, string> userProperties = new Dictionary<string, string>();
        bool collectionEnabled = true;
        string? userId;

        FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context)
        {
            return instance;
        }

        public void SetAnalyticsCollectionEnabled(bool enabled)
        {
            collectionEnabled = enabled;
            AndroidHost.Current?.Print("analytics collection " + (enabled ? "on" : "off"));
        }

        public void LogEvent(string name, Bundle @params)
        {
            if (collectionEnabled)
            {
                // Only prints the event to the host; nothing is sent to Firebase.
                AndroidHost.Current?.Print("analytics event " + name + string.Concat(@params.Values.Select(p => " " + p.Key + "=" + p.Value)));
            }
        }

        // A property is printed when it takes a new value.
        public void SetUserProperty(string name, string value)
        {
            lock (userProperties)
            {
                if (!collectionEnabled || userProperties.TryGetValue(name, out var old) && old == value)
                {
                    return;
                }
                userProperties[name] = value;
            }
            AndroidHost.Current?.Print("analytics property " + name + "=" + value);
        }

        // The user id is printed when it changes; null clears it.
        public void SetUserId(string? id)
        {
            if (!collectionEnabled || id == userId)
            {
                return;
            }
            userId = id;
            AndroidHost.Current?.Print("analytics user " + (id ?? "cleared"));
        }

        public static class Event
        {
            public const string ScreenView = "screen_view";
        }

        public static class Param
        {
            public const string ScreenClass = "screen_class";
            public const string ScreenName = "screen_name";
        }
    }
}
