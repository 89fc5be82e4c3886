// Stand-in for Android.Runtime.Extensions (Mono.Android): JavaCast looks at the same Java object through another bound type.
using Android.Host;

namespace Android.Runtime
{
    public static class Extensions
    {
        public static TResult? JavaCast<TResult>(this IJavaObject? instance) where TResult : class, IJavaObject
        {
            if (instance == null)
            {
                return null;
            }
            if (instance is TResult result)
            {
                return result;
            }
            return JavaSide.Wrap<TResult>(instance.Handle) ?? throw new InvalidCastException("Unable to convert instance of type '" + instance.GetType().FullName + "' to type '" + typeof(TResult).FullName + "'.");
        }
    }
}
