// Stand-in placeholder for namespace Java.IO (Mono.Android): the app imports it and takes nothing from it.
using Android.Runtime;

namespace Java.IO
{
    public interface ISerializable : IJavaObject
    {
    }
}
