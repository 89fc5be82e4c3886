// Stand-in for Android.Preferences.PreferenceFragment (Mono.Android): builds its rows from a preference XML resource; a row's <intent> names the screen it opens.
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Preferences
{
    public abstract class PreferenceFragment : Fragment
    {
        PreferenceManager? preferenceManager;

        public virtual PreferenceManager PreferenceManager => preferenceManager ??= new PreferenceManager(Activity);

        public virtual void AddPreferencesFromResource(int preferencesResId)
        {
            foreach (var element in AndroidHost.Current.Resources.Xml("xml", preferencesResId).Root!.Elements())
            {
                Add(PreferenceManager.Root, element);
            }
        }

        public virtual Preference? FindPreference(string key)
        {
            return PreferenceManager.FindPreference(key);
        }

        /// <summary>
        /// Returns an empty ListView with no rows bound to it; Android inflates its list layout and
        /// shows the preference rows in it.
        /// </summary>
        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            return new ListView(Activity);
        }

        void Add(PreferenceGroup parent, XElement element)
        {
            var resources = AndroidHost.Current.Resources;
            string? Attr(string name) => resources.Resolve((string?)element.Attribute(Resources.AndroidNs + name));
            // Unknown tags become a plain row, or a category when they hold children other than
            // intent, and CheckBoxPreference becomes a SwitchPreference; Android creates the class
            // the tag names.
            Preference preference = element.Name.LocalName switch
            {
                "PreferenceCategory" => new PreferenceCategory(Activity),
                "PreferenceScreen" => new PreferenceScreen(Activity),
                "SwitchPreference" or "CheckBoxPreference" => new SwitchPreference(Activity),
                _ => element.Elements().Any(e => e.Name.LocalName != "intent") ? new PreferenceCategory(Activity) : new Preference(Activity)
            };
            preference.Key = Attr("key");
            preference.Title = Attr("title");
            preference.Summary = Attr("summary");
            preference.Enabled = Attr("enabled") != "false";
            if (int.TryParse(Attr("order"), out var order))
            {
                preference.Order = order;
            }
            (preference as SwitchPreference)?.Load(Attr("defaultValue") == "true");
            parent.AddPreference(preference);
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "intent")
                {
                    preference.Intent = IntentOf(child);
                }
                else if (preference is PreferenceGroup group)
                {
                    Add(group, child);
                }
            }
        }

        Intent IntentOf(XElement element)
        {
            string? Attr(string name) => (string?)element.Attribute(Resources.AndroidNs + name);
            var intent = new Intent(Attr("action"));
            if (Attr("data") is string data)
            {
                intent.SetData(Android.Net.Uri.Parse(data));
            }
            if (Attr("targetClass") is string cls)
            {
                intent.SetComponent(new ComponentName(Attr("targetPackage") ?? Activity.PackageName, cls));
            }
            return intent;
        }
    }
}
