// Stand-in for Android.Preferences.SwitchPreference (Mono.Android): a tap asks the change listener, then flips and stores the value under its key.
using Android.Content;

namespace Android.Preferences
{
    public class SwitchPreference : Preference
    {
        public SwitchPreference(Context context) : base(context)
        {
        }

        bool isChecked;

        // setChecked: stores the value under its key without asking the change listener.
        public bool Checked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                if (Key != null)
                {
                    PreferenceManager.GetDefaultSharedPreferences(Context).Edit().PutBoolean(Key, value).Commit();
                }
            }
        }

        internal void Load(bool defaultValue)
        {
            isChecked = Key == null ? defaultValue : PreferenceManager.GetDefaultSharedPreferences(Context).GetBoolean(Key, defaultValue);
        }

        internal override void OnClick()
        {
            bool value = !Checked;
            if (CallChangeListener(new Java.Lang.Object(value)))
            {
                Checked = value;
            }
        }
    }
}
