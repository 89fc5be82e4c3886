// Stand-in for Android.Preferences.PreferenceScreen (Mono.Android).
using Android.Content;

namespace Android.Preferences
{
    public sealed class PreferenceScreen : PreferenceGroup
    {
        internal PreferenceScreen(Context context) : base(context)
        {
        }
    }
}
