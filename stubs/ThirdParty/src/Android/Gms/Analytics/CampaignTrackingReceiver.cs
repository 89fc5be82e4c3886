// Stand-in for Android.Gms.Analytics.CampaignTrackingReceiver (Xamarin.GooglePlayServices.Analytics): prints the install campaign it is handed.
using Android.Content;
using Android.Host;

namespace Android.Gms.Analytics
{
    public class CampaignTrackingReceiver : Java.Lang.Object
    {
        public virtual void OnReceive(Context context, Intent intent)
        {
            AndroidHost.Current?.Print("analytics campaign " + intent.Action + " referrer=" + intent.GetStringExtra("referrer"));
        }
    }
}
