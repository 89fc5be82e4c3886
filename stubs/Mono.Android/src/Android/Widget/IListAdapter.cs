// Stand-in for Android.Widget.IListAdapter (Mono.Android).
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public interface IListAdapter : IJavaObject
    {
        int Count { get; }

        Java.Lang.Object? GetItem(int position);

        long GetItemId(int position);

        View? GetView(int position, View? convertView, ViewGroup? parent);
    }
}
