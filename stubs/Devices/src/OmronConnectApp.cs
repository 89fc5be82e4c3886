// Stands in for the OMRON connect app: "omron yyyy-MM-ddTHH:mm=36.52 ..." installs it holding those readings, which its vital-data content provider answers with.
using System.Globalization;
using Android.Content.PM;
using Android.Host;
using JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper;

namespace Devices
{
    public static class OmronConnectApp
    {
        const string PackageName = "jp.co.omron.healthcare.omron_connect";

        // The data index of a measured basal body temperature.
        const int MeasuredTemperatureIndex = 1282;

        public static void Register(AndroidHost host)
        {
            host.Commands["omron"] = args =>
            {
                var rows = args.Select(Row).ToList();
                host.InstalledPackages[PackageName] = new PackageInfo { VersionName = "1.0", VersionCode = 1, LongVersionCode = 1 };
                host.Providers[new Uri(WrapperApi.BaseUri).Authority] = uri => new VitalDataCursor(rows);
            };
        }

        static (DateTime Time, string Value, int Index) Row(string word)
        {
            int eq = word.IndexOf('=');
            return (DateTime.Parse(word.Substring(0, eq), CultureInfo.InvariantCulture), word.Substring(eq + 1), MeasuredTemperatureIndex);
        }
    }
}
