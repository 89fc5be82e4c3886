// Stands in for the thermometers around the phone: puts the Java side of both SDK bindings and the device commands on the host.
using Android.Host;

namespace Devices
{
    public static class DeviceStandIns
    {
        public static void Register(AndroidHost host)
        {
            SolvimexThermometer.Register(host);
            OmronWrapperApi.Register();
            OmronConnectApp.Register(host);
            CompanionApp.Register(host);
        }
    }
}
