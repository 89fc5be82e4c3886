// Stands in for the companion app the first-run screens ask about: "companion 0|1 [VERSIONCODE]" installs it, its status provider answering that value.
using System.Globalization;
using Android.Content.PM;
using Android.Host;

namespace Devices
{
    public static class CompanionApp
    {
        public static void Register(AndroidHost host)
        {
            host.Commands["companion"] = args =>
            {
                var status = int.Parse(args[0], CultureInfo.InvariantCulture);
                var version = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 114;
                host.InstalledPackages[AppString(host, "lunaluna_lite_package_name")] = new PackageInfo { VersionName = "1.0", VersionCode = version, LongVersionCode = version };
                host.Providers[new Uri(AppString(host, "lunaapp_content_uri")).Authority] = uri => new StatusCursor(status);
            };
        }

        // The package and provider the app asks for are named in its own string resources.
        static string AppString(AndroidHost host, string name)
        {
            return host.Resources.GetString(host.Resources.GetIdentifier(name, "string", host.PackageName));
        }
    }
}
