// Stand-in for Android.Runtime.JavaList<T> (Mono.Android): a java.util.List handed over by handle.
using Android.Host;

namespace Android.Runtime
{
    public class JavaList<T> : List<T>
    {
        JavaList(IEnumerable<T> items) : base(items)
        {
        }

        /// <summary>
        /// Returns a copy, so changes don't reach the list behind the handle; Android's JavaList
        /// wraps it.
        /// </summary>
        public static IList<T>? FromJniHandle(nint handle, JniHandleOwnership transfer)
        {
            var source = JavaSide.Get(handle) as System.Collections.IEnumerable;
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                JavaSide.Delete(handle);
            }
            return source == null ? null : new JavaList<T>(source.Cast<T>());
        }

        public static nint ToLocalJniHandle(IList<T>? items)
        {
            return JavaSide.NewHandle(items == null ? null : new List<T>(items));
        }
    }
}
