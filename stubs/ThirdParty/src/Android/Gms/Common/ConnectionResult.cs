// Stand-in for Android.Gms.Common.ConnectionResult (Xamarin.GooglePlayServices.Base): the result codes of Play services.
namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }
}
