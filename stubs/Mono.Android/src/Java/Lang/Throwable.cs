// Stand-in for Java.Lang.Throwable (Mono.Android): a Java exception is a .NET exception with a Java peer.
using Android.Host;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));

        nint handle;

        public Throwable()
        {
            handle = JavaSide.NewHandle(this);
        }

        public Throwable(string message) : base(message)
        {
            handle = JavaSide.NewHandle(this);
        }

        protected Throwable(nint javaReference, JniHandleOwnership transfer)
        {
            SetHandle(javaReference, transfer);
        }

        public nint Handle => handle;

        public virtual JniPeerMembers JniPeerMembers => members;

        protected virtual nint ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

        /// <summary>
        /// Transfer is ignored here, unlike Mono.Android.
        /// </summary>
        protected void SetHandle(nint value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != 0)
            {
                JavaSide.Bind(value, this);
            }
        }

        /// <summary>
        /// Empty here: Mono.Android's Throwable.Dispose deletes the peer's global reference and
        /// clears Handle.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
