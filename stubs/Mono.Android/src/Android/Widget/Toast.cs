// Stand-in for Android.Widget.Toast (Mono.Android): a shown toast is printed by the host as a line.
using Android.Content;
using Android.Host;

namespace Android.Widget
{
    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context? context, string? text, ToastLength duration)
        {
            return new Toast(text ?? "");
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            return new Toast(context.GetString(resId));
        }

        public virtual void Show()
        {
            AndroidHost.Current.Print("toast " + text);
        }
    }
}
