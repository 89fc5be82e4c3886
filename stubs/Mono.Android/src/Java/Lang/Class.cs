// Stand-in for Java.Lang.Class (Mono.Android): the Java class of a managed peer.
namespace Java.Lang
{
    public sealed class Class : Object
    {
        readonly Type type;

        internal Class(Type type)
        {
            this.type = type;
        }

        public string SimpleName => type.Name;
    }
}
