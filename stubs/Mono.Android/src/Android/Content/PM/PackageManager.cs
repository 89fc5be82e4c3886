// Stand-in for Android.Content.PM.PackageManager (Mono.Android): knows the app itself and the other apps put on the host.
using Android.Host;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        internal PackageManager()
        {
        }

        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var host = AndroidHost.Current;
            if (packageName == host.PackageName)
            {
                return new PackageInfo { VersionName = host.VersionName, VersionCode = host.VersionCode, LongVersionCode = host.VersionCode };
            }
            return host.InstalledPackages.TryGetValue(packageName ?? "", out var info) ? info : throw new NameNotFoundException(packageName);
        }

        public virtual Intent? GetLaunchIntentForPackage(string packageName)
        {
            var host = AndroidHost.Current;
            if (packageName != host.PackageName && !host.InstalledPackages.ContainsKey(packageName))
            {
                return null;
            }
            // This intent carries only the package and no component, unlike Android, whose launch
            // intent names the package's launcher activity.
            var intent = new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
            intent.Package = packageName;
            return intent;
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string? name) : base(name ?? "")
            {
            }
        }
    }
}
