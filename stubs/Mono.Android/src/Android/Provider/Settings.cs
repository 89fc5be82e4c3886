// Stand-in for Android.Provider.Settings (Mono.Android): names of the system settings screens.
namespace Android.Provider
{
    public sealed class Settings : Java.Lang.Object
    {
        public const string ActionAppNotificationSettings = "android.settings.APP_NOTIFICATION_SETTINGS";
        public const string ExtraAppPackage = "android.provider.extra.APP_PACKAGE";
    }
}
