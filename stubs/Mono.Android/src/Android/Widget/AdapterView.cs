// Stand-in for Android.Widget.AdapterView (Mono.Android): a view whose children come from an adapter, one per item.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs>? ItemClick;

        /// <summary>
        /// Only raises ItemClick here; Android's performItemClick also plays the click sound and
        /// sends an accessibility event.
        /// </summary>
        internal virtual bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
            {
                return false;
            }
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }
}
