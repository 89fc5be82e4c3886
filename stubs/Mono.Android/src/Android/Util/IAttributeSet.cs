// Stand-in for Android.Util.IAttributeSet (Mono.Android): the attributes of a layout XML element.
using Android.Runtime;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string? GetAttributeValue(int index);

        string? GetAttributeValue(string? namespace_, string name);
    }
}
