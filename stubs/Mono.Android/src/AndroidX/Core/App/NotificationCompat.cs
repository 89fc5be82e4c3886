// Stand-in for AndroidX.Core.App.NotificationCompat (Xamarin.AndroidX.Core): builds a notification for a channel.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId)
            {
                notification.ChannelId = channelId;
            }

            public virtual Builder SetSmallIcon(int icon)
            {
                notification.SmallIcon = icon;
                return this;
            }

            public virtual Builder SetContentTitle(string? title)
            {
                notification.Title = title;
                return this;
            }

            public virtual Builder SetContentText(string? text)
            {
                notification.Text = text;
                return this;
            }

            public virtual Builder SetContentIntent(PendingIntent? intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            public virtual Builder SetAutoCancel(bool autoCancel)
            {
                notification.AutoCancel = autoCancel;
                return this;
            }

            /// <summary>
            /// Returns the one Notification this builder keeps editing, so later setters change
            /// notifications already built; AndroidX builds a new Notification on each call.
            /// </summary>
            public virtual Notification Build()
            {
                return notification;
            }
        }
    }
}
