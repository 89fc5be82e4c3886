// Stands in for the JVM: a handle table for objects passed to Java, and a registry where a stand-in puts the Java code of a bound class.
using System.Collections.Concurrent;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Android.Host
{
    public static class JavaSide
    {
        public delegate object? Method(IJavaObject? self, object?[] args);

        static readonly ConcurrentDictionary<nint, object> objects = new ConcurrentDictionary<nint, object>();
        static readonly ConcurrentDictionary<string, nint> classes = new ConcurrentDictionary<string, nint>();
        static readonly ConcurrentDictionary<string, Method> methods = new ConcurrentDictionary<string, Method>();
        static readonly ConcurrentDictionary<nint, Dictionary<string, object?>> fields = new ConcurrentDictionary<nint, Dictionary<string, object?>>();
        static readonly object reserved = new object();
        static long next = 0x10000;

        // Puts the Java code of one member: member is "name.(signature)" as the binding encodes it, "<init>.(signature)V" for a constructor.
        public static void Register(string jniType, string member, Method method)
        {
            methods[jniType + "." + member] = method;
        }

        // The Java fields of one Java object.
        public static IDictionary<string, object?> Fields(IJavaObject self)
        {
            return fields.GetOrAdd(self.Handle, _ => new Dictionary<string, object?>());
        }

        // A Java object made on the Java side, seen through its bound type.
        public static T New<T>() where T : class, IJavaObject
        {
            return Wrap<T>(Reserve())!;
        }

        internal static nint NewHandle(object? value)
        {
            if (value == null)
            {
                return 0;
            }
            var handle = (nint)Interlocked.Increment(ref next);
            objects[handle] = value;
            return handle;
        }

        internal static nint Reserve()
        {
            return NewHandle(reserved);
        }

        internal static void Bind(nint handle, object peer)
        {
            objects.AddOrUpdate(handle, peer, (_, old) => old == reserved ? peer : old);
        }

        internal static object? Get(nint handle)
        {
            return handle != 0 && objects.TryGetValue(handle, out var value) && value != reserved ? value : null;
        }

        internal static void Delete(nint handle)
        {
            if (objects.TryGetValue(handle, out var value) && value is not IJavaObject)
            {
                objects.TryRemove(handle, out _);
            }
        }

        internal static nint ClassHandle(string name)
        {
            return classes.GetOrAdd(name, n => NewHandle(n));
        }

        internal static nint ToHandle(object? value)
        {
            return value is IJavaObject peer ? peer.Handle : NewHandle(value);
        }

        internal static T? GetObject<T>(nint handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            // The transfer argument is ignored here, so no reference is ever released, whereas
            // Mono.Android's GetObject honors ownership such as TransferLocalRef and deletes the
            // local reference it was given.
            if (handle == 0)
            {
                return null;
            }
            return Get(handle) as T ?? Wrap<T>(handle);
        }

        internal static T? Wrap<T>(nint handle) where T : class, IJavaObject
        {
            var type = typeof(T);
            if (type.IsInterface)
            {
                var connector = type.GetCustomAttribute<RegisterAttribute>()?.Connector;
                type = string.IsNullOrEmpty(connector) ? null! : type.Assembly.GetType(connector)!;
                if (type == null)
                {
                    return null;
                }
            }
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, new[] { typeof(nint), typeof(JniHandleOwnership) });
            return ctor?.Invoke(new object[] { handle, JniHandleOwnership.DoNotTransfer }) as T;
        }

        internal static unsafe void Construct(string jniType, string signature, IJavaPeerable self, JniArgumentValue* args)
        {
            if (methods.TryGetValue(jniType + ".<init>." + signature, out var method))
            {
                method((IJavaObject)self, Decode(signature, args));
            }
        }

        internal static unsafe object? Call(string jniType, string encodedMember, IJavaPeerable? self, JniArgumentValue* args)
        {
            var own = self?.JniPeerMembers.JniPeerTypeName;
            if ((own != null && methods.TryGetValue(own + "." + encodedMember, out var method)) || methods.TryGetValue(jniType + "." + encodedMember, out method))
            {
                return method((IJavaObject?)self, Decode(encodedMember, args));
            }
            throw new MissingMethodException("The Java side has no " + jniType + "." + encodedMember);
        }

        static unsafe object?[] Decode(string encodedMember, JniArgumentValue* args)
        {
            var list = new List<object?>();
            int i = encodedMember.IndexOf('(') + 1;
            while (i > 0 && encodedMember[i] != ')')
            {
                var arg = args[list.Count];
                char kind = encodedMember[i];
                while (encodedMember[i] == '[')
                {
                    i++;
                }
                if (encodedMember[i] == 'L')
                {
                    i = encodedMember.IndexOf(';', i);
                }
                i++;
                list.Add(kind switch
                {
                    'Z' => arg.Z,
                    'B' => arg.B,
                    'C' => arg.C,
                    'S' => arg.S,
                    'I' => arg.I,
                    'J' => arg.J,
                    'F' => arg.F,
                    'D' => arg.D,
                    _ => Get(arg.L)
                });
            }
            return list.ToArray();
        }
    }
}
