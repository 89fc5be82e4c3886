// Stands in for the compiled attribute set the Android inflater hands to a view: the attributes of one layout XML element.
using System.Xml.Linq;
using Android.Content.Res;
using Android.Util;

namespace Android.Host
{
    internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly XElement element;

        internal XmlAttributeSet(XElement element)
        {
            this.element = element;
        }

        // The android: attribute of that name, with a resource reference such as @string/x read.
        internal string? this[string name] => AndroidHost.Current.Resources.Resolve((string?)element.Attribute(Resources.AndroidNs + name));

        public string? GetAttributeValue(string? namespace_, string name)
        {
            return (string?)element.Attribute(XNamespace.Get(namespace_ ?? "") + name);
        }
    }
}
