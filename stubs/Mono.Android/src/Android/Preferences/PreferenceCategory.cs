// Stand-in for Android.Preferences.PreferenceCategory (Mono.Android).
using Android.Content;

namespace Android.Preferences
{
    public class PreferenceCategory : PreferenceGroup
    {
        public PreferenceCategory(Context context) : base(context)
        {
        }
    }
}
