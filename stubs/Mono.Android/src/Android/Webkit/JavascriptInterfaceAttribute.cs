// Stand-in for Android.Webkit.JavascriptInterfaceAttribute (Mono.Android): only methods marked with it can be called from a page.
namespace Android.Webkit
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class JavascriptInterfaceAttribute : Attribute
    {
    }
}
