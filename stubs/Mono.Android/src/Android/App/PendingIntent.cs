// Stand-in for Android.App.PendingIntent (Mono.Android): an intent the system sends later on the app's behalf, to a receiver or to start an activity.
using System.Reflection;
using Android.Content;
using Android.Host;

namespace Android.App
{
    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(bool broadcast, int requestCode, Intent intent)
        {
            Broadcast = broadcast;
            RequestCode = requestCode;
            Intent = intent;
        }

        internal bool Broadcast { get; }

        internal int RequestCode { get; }

        internal Intent Intent { get; private set; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return Get(false, requestCode, intent, flags);
        }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return Get(true, requestCode, intent, flags);
        }

        // The same kind, request code and intent (extras aside) give back the one pending intent; UpdateCurrent puts the new extras in it.
        static PendingIntent Get(bool broadcast, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            var all = AndroidHost.Current.PendingIntents;
            var same = all.FirstOrDefault(p => p.Broadcast == broadcast && p.RequestCode == requestCode && p.Intent.FilterEquals(intent));
            if (same == null)
            {
                same = new PendingIntent(broadcast, requestCode, intent);
                all.Add(same);
            }
            else if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
            {
                same.Intent = intent;
            }
            return same;
        }

        // Sent as the system does: a new instance of the enabled receiver class gets the broadcast, or the activity starts in the app's task.
        internal void Send()
        {
            var host = AndroidHost.Current;
            if (!Broadcast)
            {
                host.Stack.StartFromOutside(Intent);
                return;
            }
            var type = Intent.Component?.Type;
            if (type == null || type.GetCustomAttribute<BroadcastReceiverAttribute>()?.Enabled == false)
            {
                return;
            }
            host.Print(("broadcast " + type.Name + " " + Intent.Details()).TrimEnd());
            ((BroadcastReceiver)Activator.CreateInstance(type)!).OnReceive(host.Application, Intent);
        }

        public override string ToString()
        {
            return ((Broadcast ? "broadcast " : "activity ") + (Intent.Component?.Type?.Name ?? Intent.ToString()) + " " + Intent.Details()).TrimEnd();
        }
    }
}
