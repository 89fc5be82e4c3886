// Stand-in for Android.Annotation.TargetApiAttribute (Mono.Android).
namespace Android.Annotation
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class TargetApiAttribute : Attribute
    {
        public int Value { get; set; }
    }
}
