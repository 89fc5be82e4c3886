// Stand-in for Android.App.NotificationManager (Mono.Android): the app's channels and shown notifications; the host prints each one posted.
using Android.Host;

namespace Android.App
{
    public class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();

        internal readonly Dictionary<int, Notification> Shown = new Dictionary<int, Notification>();

        // On this Android 14 device the app shows notifications only once POST_NOTIFICATIONS is granted.
        internal bool Enabled => AndroidHost.Current.GrantedPermissions.Contains(Android.Manifest.Permission.PostNotifications);

        public virtual void CreateNotificationChannel(NotificationChannel channel)
        {
            channels.TryAdd(channel.Id, channel);
        }

        // Shown in a channel the app made, while its notifications are on; a notification with the same id is replaced.
        public virtual void Notify(int id, Notification notification)
        {
            if (notification.SmallIcon == 0)
            {
                throw new Java.Lang.Exception("Invalid notification (no valid small icon)");
            }
            if (!Enabled || notification.ChannelId == null || !channels.ContainsKey(notification.ChannelId))
            {
                return;
            }
            Shown[id] = notification;
            AndroidHost.Current.Print("notification " + id + " " + notification.Title + ": " + notification.Text);
        }
    }
}
