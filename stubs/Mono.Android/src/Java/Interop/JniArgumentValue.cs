// Stand-in for Java.Interop.JniArgumentValue (Java.Interop): one JNI call argument, read back by the stand-in's Java side.
using System.Runtime.InteropServices;

namespace Java.Interop
{
    /// <summary>
    /// Has no char or double constructor, unlike Java.Interop's struct, so the C and D fields can't
    /// be set from outside.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] internal bool Z;
        [FieldOffset(0)] internal sbyte B;
        [FieldOffset(0)] internal char C;
        [FieldOffset(0)] internal short S;
        [FieldOffset(0)] internal int I;
        [FieldOffset(0)] internal long J;
        [FieldOffset(0)] internal float F;
        [FieldOffset(0)] internal double D;
        [FieldOffset(0)] internal nint L;

        public JniArgumentValue(bool value) : this()
        {
            Z = value;
        }

        public JniArgumentValue(sbyte value) : this()
        {
            B = value;
        }

        public JniArgumentValue(short value) : this()
        {
            S = value;
        }

        public JniArgumentValue(int value) : this()
        {
            I = value;
        }

        public JniArgumentValue(long value) : this()
        {
            J = value;
        }

        public JniArgumentValue(float value) : this()
        {
            F = value;
        }

        public JniArgumentValue(nint value) : this()
        {
            L = value;
        }
    }
}
