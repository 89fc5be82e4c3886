// Stand-in for Microsoft.Maui.Networking.NetworkAccess (Microsoft.Maui.Essentials).
namespace Microsoft.Maui.Networking
{
    public enum NetworkAccess
    {
        None = 1,
        Internet = 4
    }
}
