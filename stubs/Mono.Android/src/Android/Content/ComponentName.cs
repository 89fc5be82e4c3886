// Stand-in for Android.Content.ComponentName (Mono.Android): a package and class; a class of the app also knows its managed type.
namespace Android.Content
{
    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        internal Type? Type { get; set; }

        public string PackageName { get; }

        public string ClassName { get; }

        public string ShortClassName => ClassName.StartsWith(PackageName + ".", StringComparison.Ordinal) ? ClassName.Substring(PackageName.Length) : ClassName;
    }
}
