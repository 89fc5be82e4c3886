// Stand-in for Android.Widget.AbsListView (Mono.Android): lays out one row view per adapter item; a list of choices keeps the checked one.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Rebuilds one row view per adapter item on the next layout, but only after the adapter is
    /// replaced or a BaseAdapter reports a change; a single-choice tap records the checked
    /// position.
    /// </summary>
    public abstract class AbsListView : AdapterView
    {
        IListAdapter? adapter;
        bool stale = true;

        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public virtual IListAdapter? Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter old)
                {
                    old.Changed -= MarkStale;
                }
                adapter = value;
                if (adapter is BaseAdapter current)
                {
                    current.Changed += MarkStale;
                }
                MarkStale();
            }
        }

        public virtual int CheckedItemPosition { get; internal set; } = -1;

        internal bool SingleChoice { get; set; }

        // The layout pass: asks the adapter for each row again, handing back the old row to reuse.
        internal void LayoutRows()
        {
            if (!stale)
            {
                return;
            }
            stale = false;
            var old = Children.ToList();
            Children.Clear();
            for (int i = 0; i < (adapter?.Count ?? 0); i++)
            {
                var row = adapter!.GetView(i, i < old.Count ? old[i] : null, this)!;
                row.Parent = this;
                Children.Add(row);
            }
        }

        internal override bool PerformItemClick(View view, int position, long id)
        {
            if (SingleChoice)
            {
                CheckedItemPosition = position;
            }
            return base.PerformItemClick(view, position, id);
        }

        void MarkStale()
        {
            stale = true;
        }
    }
}
