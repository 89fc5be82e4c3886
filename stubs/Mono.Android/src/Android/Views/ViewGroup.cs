// Stand-in for Android.Views.ViewGroup (Mono.Android): a view holding child views in order.
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        internal View? GetChildAt(int index)
        {
            return index >= 0 && index < Children.Count ? Children[index] : null;
        }

        public virtual void AddView(View child)
        {
            if (child.Parent != null)
            {
                // This throws a plain Java.Lang.Exception where Android throws
                // IllegalStateException, so a catch for Java.Lang.IllegalStateException misses it.
                throw new Java.Lang.Exception("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.Parent = this;
            Children.Add(child);
        }

        public virtual void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child);
        }

        public virtual void RemoveView(View view)
        {
            if (Children.Remove(view))
            {
                view.Parent = null;
            }
        }

        internal override View? Find(int id)
        {
            return base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }
    }
}
