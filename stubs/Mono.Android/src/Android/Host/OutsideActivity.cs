// Stands in for an activity of another app (a browser, mail, settings) that the app started: it covers the app until "back", or "result" ends it with a result code.
namespace Android.Host
{
    internal sealed class OutsideActivity : Android.App.Activity
    {
    }
}
