// Stand-in for Android.Text.Style.ClickableSpan (Mono.Android).
using Android.Views;

namespace Android.Text.Style
{
    public abstract class ClickableSpan : Java.Lang.Object
    {
        public abstract void OnClick(View widget);
    }
}
