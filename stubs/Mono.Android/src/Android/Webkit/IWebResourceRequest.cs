// Stand-in for Android.Webkit.IWebResourceRequest (Mono.Android).
using Android.Runtime;

namespace Android.Webkit
{
    public interface IWebResourceRequest : IJavaObject
    {
        bool IsForMainFrame { get; }

        Android.Net.Uri? Url { get; }
    }
}
