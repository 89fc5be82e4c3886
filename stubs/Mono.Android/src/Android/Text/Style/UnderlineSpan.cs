// Stand-in for Android.Text.Style.UnderlineSpan (Mono.Android).
namespace Android.Text.Style
{
    public class UnderlineSpan : Java.Lang.Object
    {
    }
}
