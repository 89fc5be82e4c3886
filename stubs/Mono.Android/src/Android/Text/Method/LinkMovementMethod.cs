// Stand-in for Android.Text.Method.LinkMovementMethod (Mono.Android): lets a tap on a text reach its clickable spans.
namespace Android.Text.Method
{
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        LinkMovementMethod()
        {
        }

        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}
