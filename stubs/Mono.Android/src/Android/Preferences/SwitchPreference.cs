// Stand-in for Android.Preferences.SwitchPreference (Mono.Android): a tap asks the change listener, then flips and stores the value under its key.
using Android.Content;

namespace Android.Preferences
{
    public class SwitchPreference : Preference
    {
        public SwitchPreference(Context context) : base(context)
        {
        }

        internal bool Checked { get; private set; }

        internal void Load(bool defaultValue)
        {
            Checked = Key == null ? defaultValue : PreferenceManager.GetDefaultSharedPreferences(Context).GetBoolean(Key, defaultValue);
        }

        internal override void OnClick()
        {
            bool value = !Checked;
            if (CallChangeListener(new Java.Lang.Object(value)))
            {
                Checked = value;
                if (Key != null)
                {
                    PreferenceManager.GetDefaultSharedPreferences(Context).Edit().PutBoolean(Key, value).Commit();
                }
            }
        }
    }
}
