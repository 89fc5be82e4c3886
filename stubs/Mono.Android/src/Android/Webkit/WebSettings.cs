// Stand-in for Android.Webkit.WebSettings (Mono.Android).
namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public virtual bool JavaScriptEnabled { get; set; }

        public virtual int TextZoom { get; set; } = 100;
    }
}
