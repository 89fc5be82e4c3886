// Stand-in for Android.Runtime.GeneratedEnumAttribute (Mono.Android).
namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
