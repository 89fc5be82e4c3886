// Stand-in for Android.Widget.BaseAdapter<T> (Mono.Android): an adapter over managed items.
namespace Android.Widget
{
    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object? GetItem(int position)
        {
            var item = this[position];
            return item as Java.Lang.Object ?? (item == null ? null : new Java.Lang.Object(item));
        }
    }
}
