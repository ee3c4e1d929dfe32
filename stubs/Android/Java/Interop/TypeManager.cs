// Stands in for Xamarin.Android's Java.Interop.TypeManager: Java-name → managed-type lookups of binding libraries.
using System;

namespace Java.Interop
{
    public static class TypeManager
    {
        // the JNI stand-in finds peer types through [Register] and GetObject<T>, so package lookups are not needed
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) { }

        // mappings: "java/name:Managed.Type, Assembly" entries
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var m in mappings)
                if (m.StartsWith(javaType + ":", StringComparison.Ordinal)) return m.Substring(javaType.Length + 1);
            return null;
        }
    }
}
