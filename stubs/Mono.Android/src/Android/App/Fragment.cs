// Stand-in for Android.App.Fragment (Mono.Android): a part of an activity with its own view, made when a layout names it.
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; } = null!;

        public Bundle? Arguments { get; set; }

        public int Id { get; internal set; } = -1;

        public string? Tag { get; internal set; }

        public View? View { get; internal set; }

        public string GetString(int resId)
        {
            return Activity.GetString(resId);
        }

        public virtual void OnCreate(Bundle? savedInstanceState)
        {
        }

        public virtual View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle? savedInstanceState)
        {
        }
    }
}
