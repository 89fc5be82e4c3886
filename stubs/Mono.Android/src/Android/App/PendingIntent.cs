// Stand-in for Android.App.PendingIntent (Mono.Android): an intent to be started later on the app's behalf.
using Android.Content;

namespace Android.App
{
    public sealed class PendingIntent : Java.Lang.Object
    {
        internal PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        internal Intent Intent { get; }
    }
}
