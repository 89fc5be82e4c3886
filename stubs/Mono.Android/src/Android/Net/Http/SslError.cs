// Stand-in placeholder for namespace Android.Net.Http (Mono.Android): the app imports it and takes nothing from it.
namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object
    {
    }
}
