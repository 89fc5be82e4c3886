// Stand-in for Android.Widget.BaseAdapter (Mono.Android): tells the lists showing it when its data changes.
using Android.Views;

namespace Android.Widget
{
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        internal event Action? Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object? GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View? GetView(int position, View? convertView, ViewGroup? parent);

        public virtual void NotifyDataSetChanged()
        {
            Changed?.Invoke();
        }
    }
}
