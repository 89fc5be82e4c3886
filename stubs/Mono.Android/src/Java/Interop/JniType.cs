// Stand-in for Java.Interop.JniType (Java.Interop): a Java class, known to the stand-in's Java side by its JNI name.
using Android.Host;

namespace Java.Interop
{
    public sealed class JniType
    {
        public JniType(string classname)
        {
            Name = classname;
            PeerReference = new JniObjectReference(JavaSide.ClassHandle(classname));
        }

        public string Name { get; }

        public JniObjectReference PeerReference { get; }
    }
}
