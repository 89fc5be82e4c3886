// Stand-in for Android.App.ActionBar (Mono.Android): the bar's title, custom view and display options, kept for the host's screen.
using Android.Content;
using Android.Views;

namespace Android.App
{
    public class ActionBar : Java.Lang.Object
    {
        readonly Activity activity;

        internal ActionBar(Activity activity)
        {
            this.activity = activity;
        }

        public virtual View? CustomView { get; set; }

        public virtual string? Title { get; set; }

        internal bool Showing { get; private set; } = true;

        internal bool HomeAsUp { get; private set; }

        internal bool HomeButton { get; private set; }

        internal bool ShowCustom { get; private set; }

        internal bool ShowTitle { get; private set; } = true;

        internal int Logo { get; private set; }

        public virtual void Hide()
        {
            Showing = false;
        }

        public virtual void SetCustomView(int resId)
        {
            CustomView = LayoutInflater.From(activity).Inflate(resId, null);
        }

        public virtual void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            HomeAsUp = showHomeAsUp;
        }

        public virtual void SetDisplayShowCustomEnabled(bool showCustom)
        {
            ShowCustom = showCustom;
        }

        /// <summary>
        /// Ignores showHome here, unlike Android, which shows or hides the home element.
        /// </summary>
        public virtual void SetDisplayShowHomeEnabled(bool showHome)
        {
        }

        public virtual void SetDisplayShowTitleEnabled(bool showTitle)
        {
            ShowTitle = showTitle;
        }

        /// <summary>
        /// Ignores useLogo here, unlike Android, which then shows the logo instead of the icon.
        /// </summary>
        public virtual void SetDisplayUseLogoEnabled(bool useLogo)
        {
        }

        public virtual void SetHomeButtonEnabled(bool enabled)
        {
            HomeButton = enabled;
        }

        public virtual void SetLogo(int resId)
        {
            Logo = resId;
        }
    }
}
