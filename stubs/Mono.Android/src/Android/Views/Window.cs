// Stand-in for Android.Views.Window (Mono.Android): the window's flags and settings, kept.
using Android.Graphics.Drawables;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        internal WindowManagerFlags Flags;
        internal SoftInput SoftInputMode;
        internal Drawable? Background;
        internal int BackgroundResource;
        internal bool NoTitle;

        internal Window()
        {
        }

        public virtual void AddFlags(WindowManagerFlags flags)
        {
            Flags |= flags;
        }

        public virtual void ClearFlags(WindowManagerFlags flags)
        {
            Flags &= ~flags;
        }

        public virtual bool RequestFeature(WindowFeatures featureId)
        {
            // Only NoTitle is recorded and true is always returned, while Android throws
            // AndroidRuntimeException once content has been added.
            NoTitle |= featureId == WindowFeatures.NoTitle;
            return true;
        }

        public virtual void SetBackgroundDrawable(Drawable? drawable)
        {
            Background = drawable;
        }

        public virtual void SetBackgroundDrawableResource(int resId)
        {
            BackgroundResource = resId;
        }

        public virtual void SetSoftInputMode(SoftInput mode)
        {
            SoftInputMode = mode;
        }
    }
}
