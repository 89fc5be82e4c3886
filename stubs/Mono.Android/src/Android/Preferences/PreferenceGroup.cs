// Stand-in for Android.Preferences.PreferenceGroup (Mono.Android): rows in order, found by key at any depth.
using Android.Content;

namespace Android.Preferences
{
    public abstract class PreferenceGroup : Preference
    {
        readonly List<Preference> children = new List<Preference>();

        protected PreferenceGroup(Context context) : base(context)
        {
        }

        internal IEnumerable<Preference> Children => children.OrderBy(p => p.Order);

        public virtual bool AddPreference(Preference preference)
        {
            if (children.Contains(preference))
            {
                return true;
            }
            if (preference.Order == int.MaxValue)
            {
                preference.Order = children.Count;
            }
            preference.Parent = this;
            children.Add(preference);
            return true;
        }

        public virtual bool RemovePreference(Preference preference)
        {
            preference.Parent = null;
            return children.Remove(preference);
        }

        /// <summary>
        /// Only the children are searched, not this group's own key, which Android checks first.
        /// </summary>
        public virtual Preference? FindPreference(string key)
        {
            foreach (var child in children)
            {
                if (child.Key == key)
                {
                    return child;
                }
                if (child is PreferenceGroup group && group.FindPreference(key) is Preference found)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
