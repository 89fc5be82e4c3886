// Stand-in for Android.Text.SpanTypes (Mono.Android).
namespace Android.Text
{
    [Flags]
    public enum SpanTypes
    {
        ExclusiveExclusive = 33
    }
}
