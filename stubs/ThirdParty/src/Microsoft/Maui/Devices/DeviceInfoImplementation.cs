// Stand-in for Microsoft.Maui.Devices.DeviceInfoImplementation (Microsoft.Maui.Essentials, Android): the OS version is Build.VERSION.Release.
using Android.OS;

namespace Microsoft.Maui.Devices
{
    sealed class DeviceInfoImplementation : IDeviceInfo
    {
        public string VersionString => Build.VERSION.Release;
    }
}
