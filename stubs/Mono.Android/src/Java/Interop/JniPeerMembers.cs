// Stand-in for Java.Interop.JniPeerMembers (Java.Interop): a bound class's member table; every call goes to the stand-in's Java side.
using Android.Host;

namespace Java.Interop
{
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
        }

        public string JniPeerTypeName { get; }

        public Type ManagedPeerType { get; }

        public JniType JniPeerType { get; }

        public JniInstanceMethods InstanceMethods { get; }

        public JniStaticMethods StaticMethods { get; }

        public sealed unsafe class JniInstanceMethods
        {
            readonly JniPeerMembers members;

            internal JniInstanceMethods(JniPeerMembers members)
            {
                this.members = members;
            }

            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            {
                // Ignores the signature, type and arguments and only reserves a handle;
                // Java.Interop obtains a JNI object reference here.
                return new JniObjectReference(JavaSide.Reserve());
            }

            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
                JavaSide.Construct(members.JniPeerTypeName, constructorSignature, self, parameters);
            }

            /// <summary>
            /// Virtual and abstract calls take the same route here; Java.Interop's virtual form
            /// calls non-virtually when self is a managed subclass, so the Java base method runs
            /// rather than the managed override.
            /// </summary>
            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                JavaSide.Call(members.JniPeerTypeName, encodedMember, self, parameters);
            }

            public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                JavaSide.Call(members.JniPeerTypeName, encodedMember, self, parameters);
            }

            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return Convert.ToBoolean(JavaSide.Call(members.JniPeerTypeName, encodedMember, self, parameters));
            }

            public sbyte InvokeVirtualSByteMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return Convert.ToSByte(JavaSide.Call(members.JniPeerTypeName, encodedMember, self, parameters));
            }

            public short InvokeVirtualInt16Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return Convert.ToInt16(JavaSide.Call(members.JniPeerTypeName, encodedMember, self, parameters));
            }

            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return Convert.ToInt32(JavaSide.Call(members.JniPeerTypeName, encodedMember, self, parameters));
            }

            public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return Convert.ToInt64(JavaSide.Call(members.JniPeerTypeName, encodedMember, self, parameters));
            }

            public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return Convert.ToSingle(JavaSide.Call(members.JniPeerTypeName, encodedMember, self, parameters));
            }

            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return new JniObjectReference(JavaSide.ToHandle(JavaSide.Call(members.JniPeerTypeName, encodedMember, self, parameters)));
            }
        }

        public sealed unsafe class JniStaticMethods
        {
            readonly JniPeerMembers members;

            internal JniStaticMethods(JniPeerMembers members)
            {
                this.members = members;
            }

            public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters)
            {
                JavaSide.Call(members.JniPeerTypeName, encodedMember, null, parameters);
            }

            public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters)
            {
                return Convert.ToBoolean(JavaSide.Call(members.JniPeerTypeName, encodedMember, null, parameters));
            }

            public sbyte InvokeSByteMethod(string encodedMember, JniArgumentValue* parameters)
            {
                return Convert.ToSByte(JavaSide.Call(members.JniPeerTypeName, encodedMember, null, parameters));
            }

            public long InvokeInt64Method(string encodedMember, JniArgumentValue* parameters)
            {
                return Convert.ToInt64(JavaSide.Call(members.JniPeerTypeName, encodedMember, null, parameters));
            }

            public float InvokeSingleMethod(string encodedMember, JniArgumentValue* parameters)
            {
                return Convert.ToSingle(JavaSide.Call(members.JniPeerTypeName, encodedMember, null, parameters));
            }

            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
            {
                return new JniObjectReference(JavaSide.ToHandle(JavaSide.Call(members.JniPeerTypeName, encodedMember, null, parameters)));
            }
        }
    }
}
