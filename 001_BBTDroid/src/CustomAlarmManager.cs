using System;
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using BBT.Droid.Service;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// Schedules the forecast notifications with the system AlarmManager: alarm id 1 for the
    /// next period, 2 for the next ovulation. The alarm fires ForecastAlarmReceiver, which posts
    /// the notification.
    /// </summary>
    public static class CustomAlarmManager
    {
        public const int MenstruationAlarmId = 1;
        public const int OvulationAlarmId = 2;

        /// <summary>
        /// Hour of the forecast day at which its notification goes out.
        /// </summary>
        private const int NotifyHour = 9;

        /// <summary>
        /// With no forecast date (NullDate), or one whose notification time has passed, nothing
        /// is due, so an alarm set earlier with this id is cancelled instead.
        /// </summary>
        public static void SetAlarm(Context context, int alarmId, DateTime date)
        {
            var when = date.Date.AddHours(NotifyHour);
            if (date == DateUtils.NullDate || when <= DateTime.Now)
            {
                CancelAlarm(context, alarmId);
                return;
            }

            var alarmManager = (AlarmManager)context.GetSystemService(Context.AlarmService);
            alarmManager.Set(AlarmType.RtcWakeup, DateUtils.GetTimeMilisecondsFrom1970(when), CreatePendingIntent(context, alarmId));
        }

        public static void CancelAlarm(Context context, int alarmId)
        {
            var alarmManager = (AlarmManager)context.GetSystemService(Context.AlarmService);
            alarmManager.Cancel(CreatePendingIntent(context, alarmId));
        }

        /// <summary>
        /// Re-schedules both forecasts from the current data after it changed. A forecast whose
        /// switch in the settings is off, or all of them while the app's notifications are off in
        /// the device settings, is cancelled.
        /// </summary>
        public static void ScheduleForecastNotificationIfNeeded(Context context)
        {
            var dto = new NotificatoinFacade(new ValneVikInfoDao(context)).GetExpectedData();
            bool isNotificationEnabled = NotificationManagerCompat.From(context).AreNotificationsEnabled();

            if (isNotificationEnabled && SharedPreferencesManager.GetMenstruationNotificationState(context))
            {
                SetAlarm(context, MenstruationAlarmId, dto.NextMenstruation);
                SharedPreferencesManager.SaveMenstruationNotificationDate(context, dto.NextMenstruation);
            }
            else
            {
                CancelAlarm(context, MenstruationAlarmId);
            }

            if (isNotificationEnabled && SharedPreferencesManager.GetOvulationNotificationState(context))
            {
                SetAlarm(context, OvulationAlarmId, dto.NextOvulation);
                SharedPreferencesManager.SaveOvulationNotificationDate(context, dto.NextOvulation);
            }
            else
            {
                CancelAlarm(context, OvulationAlarmId);
            }
        }

        /// <summary>
        /// The alarm id is the request code, so each forecast has its own alarm to set or cancel.
        /// </summary>
        private static PendingIntent CreatePendingIntent(Context context, int alarmId)
        {
            var intent = new Intent(context, typeof(ForecastAlarmReceiver));
            intent.PutExtra(ForecastAlarmReceiver.ExtraAlarmId, alarmId);
            return PendingIntent.GetBroadcast(context, alarmId, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
        }
    }
}
