// Stand-in for Android.Widget.ImageView (Mono.Android): which drawable it shows.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public virtual Drawable? Drawable { get; private set; }

        public virtual void SetImageResource(int resId)
        {
            Drawable = Context.Resources.GetDrawable(resId);
        }

        public virtual void SetImageDrawable(Drawable? drawable)
        {
            Drawable = drawable;
        }

        public virtual void SetImageBitmap(Bitmap? bm)
        {
            // A null bitmap leaves Drawable null here; Android wraps even a null bitmap in a
            // BitmapDrawable.
            Drawable = bm == null ? null : new BitmapDrawable(bm);
        }

        internal override void Apply(XmlAttributeSet attrs)
        {
            base.Apply(attrs);
            if (attrs["src"] is string src && src.StartsWith("@", StringComparison.Ordinal))
            {
                Drawable = AndroidHost.Current.Resources.DrawableOf(src.Substring(src.IndexOf('/') + 1));
            }
        }
    }
}
