// Stand-in for Android.Widget.ListView (Mono.Android).
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public override IListAdapter? Adapter
        {
            get => base.Adapter;
            set => base.Adapter = value;
        }

        /// <summary>
        /// Fixed at 3 here; Android takes it from the divider drawable.
        /// </summary>
        public virtual int DividerHeight { get; set; } = 3;
    }
}
