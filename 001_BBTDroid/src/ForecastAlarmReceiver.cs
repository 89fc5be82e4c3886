using Android.Content;

namespace BBT.Droid.Service
{
    /// <summary>
    /// Receives the forecast alarms of CustomAlarmManager and posts the forecast notification.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = false)]
    public class ForecastAlarmReceiver : BroadcastReceiver
    {
        public const string ExtraAlarmId = "alarmId";

        public override void OnReceive(Context context, Intent intent)
        {
            CustomNotificationManager.NotifyForecast(context, intent.GetIntExtra(ExtraAlarmId, CustomAlarmManager.MenstruationAlarmId));
        }
    }
}
