// Stand-in for Android.Content.IntentUriType (Mono.Android).
namespace Android.Content
{
    public enum IntentUriType
    {
        None = 0,
        Scheme = 1
    }
}
