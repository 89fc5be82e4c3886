// Stand-in for Android.Resource (Mono.Android): the platform's own resource ids.
namespace Android
{
    public sealed class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
        }
    }
}
