// Stand-in for Java.Interop.ExportAttribute (Mono.Android.Export): the Java name a managed method is exported under.
namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
