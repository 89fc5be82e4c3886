// Stand-in placeholder for namespace Android.Telecom (Mono.Android): the app imports it and takes nothing from it.
namespace Android.Telecom
{
    public class TelecomManager : Java.Lang.Object
    {
    }
}
