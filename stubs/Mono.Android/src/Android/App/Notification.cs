// Stand-in for Android.App.Notification (Mono.Android): what a posted notification shows and what a tap on it sends.
namespace Android.App
{
    public class Notification : Java.Lang.Object
    {
        internal string? ChannelId { get; set; }

        internal int SmallIcon { get; set; }

        internal string? Title { get; set; }

        internal string? Text { get; set; }

        internal PendingIntent? ContentIntent { get; set; }

        internal bool AutoCancel { get; set; }
    }
}
