// Stands in for an activity of another app (a browser, mail, settings) that the app started: it covers the app until "back".
namespace Android.Host
{
    internal sealed class OutsideActivity : Android.App.Activity
    {
    }
}
