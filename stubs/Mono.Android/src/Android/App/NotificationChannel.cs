// Stand-in for Android.App.NotificationChannel (Mono.Android): a channel the app's notifications are posted in.
namespace Android.App
{
    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string? name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        internal string Id { get; }

        internal string? Name { get; }

        internal NotificationImportance Importance { get; }
    }
}
