// Stand-in placeholder for namespace Java.Util.Concurrent.Atomic (Mono.Android): the app imports it and takes nothing from it.
namespace Java.Util.Concurrent.Atomic
{
    public class AtomicInteger : Java.Lang.Object
    {
    }
}
