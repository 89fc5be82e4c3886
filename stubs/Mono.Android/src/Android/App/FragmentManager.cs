// Stand-in for Android.App.FragmentManager (Mono.Android): the fragments an activity holds.
namespace Android.App
{
    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> fragments = new List<Fragment>();

        readonly Activity activity;

        internal FragmentManager(Activity activity)
        {
            this.activity = activity;
        }

        public virtual Fragment? FindFragmentById(int id)
        {
            return fragments.LastOrDefault(f => f.Id == id);
        }

        public T? FindFragmentById<T>(int id) where T : Fragment
        {
            return (T?)FindFragmentById(id);
        }

        internal void Add(Fragment fragment, string? tag)
        {
            fragment.Activity = activity;
            fragment.Tag = tag;
            fragments.Add(fragment);
            activity.OnAttachFragment(fragment);
        }

        internal void Remove(Fragment fragment)
        {
            fragments.Remove(fragment);
        }
    }
}
