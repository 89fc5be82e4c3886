// Stand-in for Android.Preferences.Preference (Mono.Android): one settings row; a tap runs its listener, then starts its intent.
using Android.Content;

namespace Android.Preferences
{
    public class Preference : Java.Lang.Object
    {
        public Preference(Context context)
        {
            Context = context;
        }

        public event EventHandler<PreferenceChangeEventArgs>? PreferenceChange;

        public event EventHandler<PreferenceClickEventArgs>? PreferenceClick;

        public Context Context { get; }

        public virtual string? Key { get; set; }

        public virtual string? Title { get; set; }

        public virtual string? Summary { get; set; }

        public virtual bool Enabled { get; set; } = true;

        public virtual Intent? Intent { get; set; }

        /// <summary>
        /// Defaults to 0 in this stub; Android starts it at its built-in preference row layout.
        /// </summary>
        public virtual int LayoutResource { get; set; }

        public virtual int Order { get; set; } = int.MaxValue;

        internal PreferenceGroup? Parent { get; set; }

        internal bool CallChangeListener(Java.Lang.Object newValue)
        {
            if (PreferenceChange == null)
            {
                return true;
            }
            var args = new PreferenceChangeEventArgs(true, this, newValue);
            PreferenceChange(this, args);
            return args.Handled;
        }

        // performClick: a disabled row does nothing; a handled click listener stops the intent.
        internal void PerformClick()
        {
            if (!Enabled)
            {
                return;
            }
            OnClick();
            if (PreferenceClick != null)
            {
                var args = new PreferenceClickEventArgs(true, this);
                PreferenceClick(this, args);
                if (args.Handled)
                {
                    return;
                }
            }
            if (Intent != null)
            {
                Context.StartActivity(Intent);
            }
        }

        internal virtual void OnClick()
        {
        }

        public class PreferenceChangeEventArgs : EventArgs
        {
            public PreferenceChangeEventArgs(bool handled, Preference preference, Java.Lang.Object newValue)
            {
                Handled = handled;
                Preference = preference;
                NewValue = newValue;
            }

            public bool Handled { get; set; }

            public Preference Preference { get; }

            public Java.Lang.Object NewValue { get; }
        }

        public class PreferenceClickEventArgs : EventArgs
        {
            public PreferenceClickEventArgs(bool handled, Preference preference)
            {
                Handled = handled;
                Preference = preference;
            }

            public bool Handled { get; set; }

            public Preference Preference { get; }
        }
    }
}
