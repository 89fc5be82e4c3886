// Stand-in for Android.Webkit.ClientError (Mono.Android).
namespace Android.Webkit
{
    public enum ClientError
    {
        Unknown = -1,
        HostLookup = -2,
        Connect = -6
    }
}
