// Stand-in for Java.Interop.TypeManager (Mono.Android): the Java-to-managed type mappings a binding registers.
namespace Java.Interop
{
    public static class TypeManager
    {
        static readonly List<(string[] Packages, Converter<string, Type?>[] Lookups)> registered = new List<(string[], Converter<string, Type?>[])>();

        public static void RegisterPackages(string[] packages, Converter<string, Type?>[] lookups)
        {
            lock (registered)
            {
                registered.Add((packages, lookups));
            }
        }

        public static string? LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var mapping in mappings)
            {
                int colon = mapping.IndexOf(':');
                if (colon > 0 && mapping.Substring(0, colon) == javaType)
                {
                    return mapping.Substring(colon + 1);
                }
            }
            return null;
        }
    }
}
