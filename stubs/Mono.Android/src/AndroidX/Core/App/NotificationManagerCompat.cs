// Stand-in for AndroidX.Core.App.NotificationManagerCompat (Xamarin.AndroidX.Core): on Android 13 and later notifications need POST_NOTIFICATIONS.
using Android.Content;
using Android.Host;

namespace AndroidX.Core.App
{
    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        NotificationManagerCompat()
        {
        }

        public static NotificationManagerCompat From(Context context)
        {
            return new NotificationManagerCompat();
        }

        public bool AreNotificationsEnabled()
        {
            return AndroidHost.Current.GrantedPermissions.Contains(Android.Manifest.Permission.PostNotifications);
        }
    }
}
