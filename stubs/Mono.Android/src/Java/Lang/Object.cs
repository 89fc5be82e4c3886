// Stand-in for Java.Lang.Object (Mono.Android): a managed peer whose handle keys the stand-in's Java side (Android.Host.JavaSide).
using Android.Host;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static readonly JniPeerMembers members = new XAPeerMembers("java/lang/Object", typeof(Object));

        nint handle;

        internal object? Value;

        public Object()
        {
            handle = JavaSide.NewHandle(this);
        }

        public Object(nint handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        internal Object(object value) : this()
        {
            Value = value;
        }

        public nint Handle => handle;

        public virtual JniPeerMembers JniPeerMembers => members;

        protected virtual nint ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

        public Class Class => new Class(GetType());

        /// <summary>
        /// Transfer is ignored here; Mono.Android uses it to decide whether to release the
        /// reference passed in.
        /// </summary>
        protected void SetHandle(nint value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != 0)
            {
                JavaSide.Bind(value, this);
            }
        }

        public static T? GetObject<T>(nint handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return JavaSide.GetObject<T>(handle, transfer);
        }

        public static T? GetObject<T>(nint jnienv, nint handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return JavaSide.GetObject<T>(handle, transfer);
        }

        /// <summary>
        /// Empty here: Mono.Android's Dispose deletes the peer's global reference and clears
        /// Handle.
        /// </summary>
        public void Dispose()
        {
        }

        public override string ToString()
        {
            return Value switch
            {
                null => GetType().FullName + "@" + handle.ToString("x"),
                bool b => b ? "true" : "false",
                _ => Value.ToString()!
            };
        }

        public static implicit operator Object(int value)
        {
            return new Object(value);
        }

        public static explicit operator bool(Object value)
        {
            return (bool)value.Value!;
        }
    }
}
