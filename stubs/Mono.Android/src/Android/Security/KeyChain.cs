// Stand-in placeholder for namespace Android.Security (Mono.Android): the app imports it and takes nothing from it.
namespace Android.Security
{
    public sealed class KeyChain : Java.Lang.Object
    {
    }
}
