// Stand-in for Android.Preferences.PreferenceManager (Mono.Android): the default shared preferences, and the rows of a preference screen.
using Android.Content;
using Android.Host;

namespace Android.Preferences
{
    public class PreferenceManager : Java.Lang.Object
    {
        readonly Context context;

        internal PreferenceManager(Context context)
        {
            this.context = context;
            Root = new PreferenceScreen(context);
        }

        internal PreferenceScreen Root { get; }

        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return AndroidHost.Current.Preferences(context.PackageName + "_preferences");
        }

        public virtual PreferenceScreen CreatePreferenceScreen(Context context)
        {
            return new PreferenceScreen(context);
        }

        public virtual Preference? FindPreference(string key)
        {
            return Root.FindPreference(key);
        }
    }
}
