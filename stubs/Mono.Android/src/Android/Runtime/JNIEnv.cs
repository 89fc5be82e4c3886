// Stand-in for Android.Runtime.JNIEnv (Mono.Android): strings and arrays passed by handle to the stand-in's Java side.
using Android.Host;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        public static nint NewString(string? text)
        {
            return JavaSide.NewHandle(text);
        }

        public static string? GetString(nint value, JniHandleOwnership transfer)
        {
            var text = JavaSide.Get(value)?.ToString();
            Release(value, transfer);
            return text;
        }

        public static void DeleteLocalRef(nint jobject)
        {
            JavaSide.Delete(jobject);
        }

        public static nint NewArray<T>(T[]? value)
        {
            return JavaSide.NewHandle(value?.Clone());
        }

        public static object? GetArray(nint array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            var source = JavaSide.Get(array_ptr) as Array;
            Release(array_ptr, transfer);
            if (source == null)
            {
                return null;
            }
            var copy = Array.CreateInstance(element_type, source.Length);
            Array.Copy(source, copy, source.Length);
            return copy;
        }

        public static void CopyArray(nint src, byte[] dest)
        {
            if (JavaSide.Get(src) is byte[] source)
            {
                Array.Copy(source, dest, Math.Min(source.Length, dest.Length));
            }
        }

        public static void CopyArray(byte[] src, nint dest)
        {
            if (JavaSide.Get(dest) is byte[] target)
            {
                Array.Copy(src, target, Math.Min(src.Length, target.Length));
            }
        }

        /// <summary>
        /// Returns the object's own handle, not a new local reference as Android does, so
        /// DeleteLocalRef on the result deletes that handle.
        /// </summary>
        public static nint ToLocalJniHandle(IJavaObject? value)
        {
            return value?.Handle ?? 0;
        }

        static void Release(nint handle, JniHandleOwnership transfer)
        {
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                JavaSide.Delete(handle);
            }
        }
    }
}
