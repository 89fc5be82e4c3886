using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;

namespace BBT.Droid
{
    /// <summary>
    /// Posts the app's notifications. Ids: 1 period forecast, 2 ovulation forecast (the alarm
    /// ids of CustomAlarmManager), 4 Play services unavailable.
    /// </summary>
    public static class CustomNotificationManager
    {
        private const string ChannelId = "bbt_notification";

        /// <summary>
        /// pendingIntent is the Play services fix offered on tap.
        /// </summary>
        public static void NotifyNotAvailableGooglePlayServices(Context context, int notificationId, PendingIntent pendingIntent)
        {
            Notify(context, notificationId,
                context.GetString(Resource.String.notification_google_play_services_title),
                context.GetString(Resource.String.notification_google_play_services_text),
                pendingIntent);
        }

        /// <summary>
        /// The forecast of alarm id 1 (period) or 2 (ovulation) is due today; a tap opens the app.
        /// </summary>
        public static void NotifyForecast(Context context, int alarmId)
        {
            var text = context.GetString(alarmId == CustomAlarmManager.MenstruationAlarmId
                ? Resource.String.notification_forecast_menstruation
                : Resource.String.notification_forecast_ovulation);
            var intent = new Intent(context, typeof(SplashActivity));
            var pendingIntent = PendingIntent.GetActivity(context, alarmId, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
            Notify(context, alarmId, context.GetString(Resource.String.notification_forecast_title), text, pendingIntent);
        }

        private static void Notify(Context context, int notificationId, string title, string text, PendingIntent pendingIntent)
        {
            // From Android 8 a notification shows only in a channel; creating an existing one again
            // changes nothing.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var manager = (NotificationManager)context.GetSystemService(Context.NotificationService);
                manager.CreateNotificationChannel(new NotificationChannel(ChannelId, context.GetString(Resource.String.notification_channel_name), NotificationImportance.Default));
            }

            var notification = new NotificationCompat.Builder(context, ChannelId)
                .SetSmallIcon(Resource.Drawable.icon)
                .SetContentTitle(title)
                .SetContentText(text)
                .SetContentIntent(pendingIntent)
                .SetAutoCancel(true)
                .Build();
            NotificationManagerCompat.From(context).Notify(notificationId, notification);
        }
    }
}
