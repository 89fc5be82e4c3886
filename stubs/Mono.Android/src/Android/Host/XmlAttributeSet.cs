// Stands in for the compiled attribute set the Android inflater hands to a view: the attributes of one layout XML element.
using System.Xml.Linq;
using Android.Content.Res;
using Android.Util;

namespace Android.Host
{
    internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly XElement element;
        readonly List<XAttribute> attributes;

        internal XmlAttributeSet(XElement element)
        {
            this.element = element;
            attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        // The android: attribute of that name, with a resource reference such as @string/x read.
        internal string? this[string name] => AndroidHost.Current.Resources.Resolve((string?)element.Attribute(Resources.AndroidNs + name));

        public int AttributeCount => attributes.Count;

        public string GetAttributeName(int index)
        {
            return attributes[index].Name.LocalName;
        }

        public string? GetAttributeValue(int index)
        {
            return attributes[index].Value;
        }

        public string? GetAttributeValue(string? namespace_, string name)
        {
            return (string?)element.Attribute(XNamespace.Get(namespace_ ?? "") + name);
        }
    }
}
