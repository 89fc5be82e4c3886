// Stand-in for Microsoft.Maui.Devices.IDeviceInfo (Microsoft.Maui.Essentials).
namespace Microsoft.Maui.Devices
{
    public interface IDeviceInfo
    {
        string VersionString { get; }
    }
}
