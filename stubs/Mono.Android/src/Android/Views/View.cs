// Stand-in for Android.Views.View (Mono.Android): a node of the view tree with its id, state and listeners; nothing is drawn.
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        IOnTouchListener? touchListener;
        int measuredHeight;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet? attrs) : this(context)
        {
            if (attrs is XmlAttributeSet set)
            {
                Apply(set);
            }
        }

        public event EventHandler? Click;

        public virtual Context Context { get; }

        public virtual int Id { get; set; } = -1;

        public virtual ViewStates Visibility { get; set; } = ViewStates.Visible;

        public virtual bool Enabled { get; set; } = true;

        public virtual bool Clickable { get; set; }

        public virtual bool Focusable { get; set; }

        public virtual Java.Lang.Object? Tag { get; set; }

        public virtual ViewGroup.LayoutParams? LayoutParameters { get; set; }

        /// <summary>
        /// Width and Height are worked out from the layout parameters on each read, with
        /// wrap_content as at most 48dp, while Android gives the size from the last layout pass and
        /// 0 before one.
        /// </summary>
        public virtual int Width => Size(LayoutParameters?.Width ?? -2, Parent?.Width ?? AndroidHost.Current.Resources.DisplayMetrics.WidthPixels);

        public virtual int Height => Size(LayoutParameters?.Height ?? -2, Parent?.Height ?? AndroidHost.Current.Resources.DisplayMetrics.HeightPixels);

        public int MeasuredHeight => measuredHeight;

        internal ViewGroup? Parent { get; set; }

        internal Fragment? Fragment { get; set; }

        internal string? XmlName { get; set; }

        internal Color? BackgroundColor { get; private set; }

        internal int BackgroundResource { get; private set; }

        public virtual void SetOnTouchListener(IOnTouchListener? l)
        {
            touchListener = l;
        }

        public virtual void SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
        }

        public virtual void SetBackgroundResource(int resid)
        {
            BackgroundResource = resid;
        }

        // Measures as a layout pass would: an exact spec gives its size, otherwise the view's own size within the limit.
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Only the height spec is used and the width spec is ignored, unlike Android, which
            // measures both through OnMeasure.
            int size = heightMeasureSpec & 0x3fffffff;
            int mode = (int)((uint)heightMeasureSpec >> 30);
            int layout = LayoutParameters?.Height ?? -2;
            int own = layout >= 0 ? layout : (int)(48 * AndroidHost.Current.Resources.DisplayMetrics.Density);
            measuredHeight = mode == 1 ? size : mode == 2 ? Math.Min(own, size) : own;
        }

        public T? FindViewById<T>(int id) where T : View
        {
            return (T?)FindViewById(id);
        }

        public View? FindViewById(int id)
        {
            return id == -1 ? null : Find(id);
        }

        // A tap: the touch listener sees it first and may take it; otherwise an enabled view is clicked.
        public bool PerformClick()
        {
            if (Click == null)
            {
                return false;
            }
            Click(this, EventArgs.Empty);
            return true;
        }

        internal bool Tap()
        {
            if (touchListener != null)
            {
                touchListener.OnTouch(this, new MotionEvent(MotionEventActions.Down));
                if (touchListener.OnTouch(this, new MotionEvent(MotionEventActions.Up)))
                {
                    return true;
                }
            }
            return Enabled && PerformClick();
        }

        internal virtual View? Find(int id)
        {
            return Id == id ? this : null;
        }

        internal virtual void Apply(XmlAttributeSet attrs)
        {
            var resources = AndroidHost.Current.Resources;
            if (attrs["id"] is string id)
            {
                Id = resources.ViewId(id);
            }
            Visibility = attrs["visibility"] switch
            {
                "invisible" => ViewStates.Invisible,
                "gone" => ViewStates.Gone,
                _ => ViewStates.Visible
            };
            Enabled = attrs["enabled"] != "false";
            Clickable = attrs["clickable"] == "true" || (attrs["clickable"] == null && Clickable);
            Focusable = attrs["focusable"] == "true";
            if (attrs["tag"] is string tag)
            {
                Tag = new Java.Lang.String(tag);
            }
            // A handler name with no matching method shows up only at click time, as
            // InvalidOperationException from First, where Android throws IllegalStateException.
            if (attrs["onClick"] is string handler)
            {
                // android:onClick calls the context's method of that name ([Export]ed in .NET), given the view.
                Click += (sender, e) => Context.GetType().GetMethods().First(m => (m.GetCustomAttribute<Java.Interop.ExportAttribute>()?.Name ?? m.Name) == handler && m.GetParameters().Length == 1).Invoke(Context, new object[] { this });
            }
            LayoutParameters = new ViewGroup.LayoutParams(Dimension(attrs["layout_width"]), Dimension(attrs["layout_height"]));
        }

        // A layout size in pixels: match_parent -1, wrap_content -2, dp and sp at the display's density.
        internal static int Dimension(string? value)
        {
            if (value == null || value == "wrap_content")
            {
                return -2;
            }
            if (value == "match_parent" || value == "fill_parent")
            {
                return -1;
            }
            // Every unit but px, sp, pt, in and mm included, is multiplied by density alone, while
            // Android scales sp by the font scale and converts pt, in and mm by the screen's dpi.
            string number = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            float.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var amount);
            return (int)(value.EndsWith("px", StringComparison.Ordinal) ? amount : amount * AndroidHost.Current.Resources.DisplayMetrics.Density);
        }

        static int Size(int layout, int parent)
        {
            return layout >= 0 ? layout : layout == -1 ? parent : Math.Min(parent, (int)(48 * AndroidHost.Current.Resources.DisplayMetrics.Density));
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
            {
                return (size & 0x3fffffff) | ((int)mode << 30);
            }
        }
    }
}
