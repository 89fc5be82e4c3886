// Stand-in for Android.App.AlarmManager (Mono.Android): the alarms set, each a wall-clock time and the pending intent it sends; the host lists and fires them.
namespace Android.App
{
    public class AlarmManager : Java.Lang.Object
    {
        internal readonly List<(long Time, PendingIntent Operation)> Alarms = new List<(long, PendingIntent)>();

        // An alarm set again with the same pending intent replaces the earlier one.
        public virtual void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Cancel(operation);
            Alarms.Add((triggerAtMillis, operation));
        }

        public virtual void SetExact(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Set(type, triggerAtMillis, operation);
        }

        public virtual void SetExactAndAllowWhileIdle(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Set(type, triggerAtMillis, operation);
        }

        public virtual void Cancel(PendingIntent operation)
        {
            Alarms.RemoveAll(a => a.Operation == operation);
        }
    }
}
