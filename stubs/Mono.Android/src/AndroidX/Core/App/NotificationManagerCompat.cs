// Stand-in for AndroidX.Core.App.NotificationManagerCompat (Xamarin.AndroidX.Core): hands on to the system's NotificationManager.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        readonly NotificationManager manager;

        NotificationManagerCompat(NotificationManager manager)
        {
            this.manager = manager;
        }

        public static NotificationManagerCompat From(Context context)
        {
            return new NotificationManagerCompat((NotificationManager)context.GetSystemService(Context.NotificationService)!);
        }

        public bool AreNotificationsEnabled()
        {
            return manager.Enabled;
        }

        public void Notify(int id, Notification notification)
        {
            manager.Notify(id, notification);
        }
    }
}
