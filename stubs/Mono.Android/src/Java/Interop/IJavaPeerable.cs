// Stand-in for Java.Interop.IJavaPeerable (Java.Interop): a managed object with a Java peer.
namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
        JniPeerMembers JniPeerMembers { get; }
    }
}
