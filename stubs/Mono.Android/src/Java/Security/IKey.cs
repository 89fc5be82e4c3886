// Stand-in placeholder for namespace Java.Security (Mono.Android): the app imports it and takes nothing from it.
using Android.Runtime;

namespace Java.Security
{
    public interface IKey : IJavaObject
    {
    }
}
