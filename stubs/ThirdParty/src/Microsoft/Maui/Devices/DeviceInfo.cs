// Stand-in for Microsoft.Maui.Devices.DeviceInfo (Microsoft.Maui.Essentials, Android): the device the host plays.
namespace Microsoft.Maui.Devices
{
    public static class DeviceInfo
    {
        public static IDeviceInfo Current { get; } = new DeviceInfoImplementation();

        public static string VersionString => Current.VersionString;
    }
}
