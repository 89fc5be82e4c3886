// Stand-in for Android.Content.BroadcastReceiver (Mono.Android): gets the broadcasts sent to its class; the system makes a new one for each.
namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context? context, Intent? intent);
    }
}
