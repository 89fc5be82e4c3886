// Stand-in for Android.Net.ConnectivityManager (Mono.Android): the network is there while the host's "network on" holds.
using Android.Host;

namespace Android.Net
{
    public class ConnectivityManager : Java.Lang.Object
    {
        internal ConnectivityManager()
        {
        }

        public virtual NetworkInfo? ActiveNetworkInfo => AndroidHost.Current.NetworkOn ? new NetworkInfo() : null;
    }
}
