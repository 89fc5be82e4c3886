// Stand-in for Android.Webkit.WebChromeClient (Mono.Android).
namespace Android.Webkit
{
    public class WebChromeClient : Java.Lang.Object
    {
    }
}
