// Stand-in for Android.Gms.Common.GooglePlayServicesUtil (Xamarin.GooglePlayServices.Base): the host's device has Play services, up to date.
using Android.App;
using Android.Content;

namespace Android.Gms.Common
{
    public static class GooglePlayServicesUtil
    {
        public static int IsGooglePlayServicesAvailable(Context context)
        {
            return ConnectionResult.Success;
        }

        // The store page of Play services, for a code that has a resolution; none for Success.
        public static PendingIntent? GetErrorPendingIntent(int errorCode, Context context, int requestCode)
        {
            return errorCode == ConnectionResult.Success ? null : PendingIntent.GetActivity(context, requestCode, new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=com.google.android.gms")), PendingIntentFlags.Immutable);
        }
    }
}
