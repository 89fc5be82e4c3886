// Stand-in placeholder for namespace Android.Telephony (Mono.Android): the app imports it and takes nothing from it.
namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
    }
}
