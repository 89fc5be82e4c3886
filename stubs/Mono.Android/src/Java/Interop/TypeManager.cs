// Stand-in for Java.Interop.TypeManager (Mono.Android): the stand-in finds a peer's type from the managed side, so a binding's package registrations change nothing.
namespace Java.Interop
{
    public static class TypeManager
    {
        public static void RegisterPackages(string[] packages, Converter<string, Type?>[] lookups)
        {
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
