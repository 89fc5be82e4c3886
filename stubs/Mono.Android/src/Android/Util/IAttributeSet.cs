// Stand-in for Android.Util.IAttributeSet (Mono.Android): the attributes of a layout XML element.
using Android.Runtime;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        string? GetAttributeValue(string? namespace_, string name);
    }
}
