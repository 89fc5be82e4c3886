// Stand-in for Microsoft.Maui.Networking.Connectivity (Microsoft.Maui.Essentials, Android): the internet is there while the host's "network on" holds.
using Android.Host;

namespace Microsoft.Maui.Networking
{
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => AndroidHost.Current.NetworkOn ? NetworkAccess.Internet : NetworkAccess.None;
    }
}
