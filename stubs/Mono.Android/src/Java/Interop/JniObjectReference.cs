// Stand-in for Java.Interop.JniObjectReference (Java.Interop): a handle into the stand-in's Java side.
namespace Java.Interop
{
    public readonly struct JniObjectReference
    {
        public JniObjectReference(nint handle)
        {
            Handle = handle;
        }

        public nint Handle { get; }
    }
}
