// Stand-in for Java.Interop.TypeManager of Mono.Android: which managed peer type stands for a Java class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Java.Interop
{
    public static class TypeManager
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type> ();
        static readonly List<(string package, Converter<string, Type> lookup)> packages = new List<(string, Converter<string, Type>)> ();

        public static void RegisterPackages (string [] packages, Converter<string, Type> [] lookups)
        {
            lock (types)
                for (int i = 0; i < packages.Length; i++)
                    TypeManager.packages.Add ((packages [i], lookups [i]));
        }

        /// <summary>Entries read "java/Name:Managed.Type, Assembly".</summary>
        public static string LookupTypeMapping (string [] mappings, string javaType) =>
            mappings.Where (m => m.StartsWith (javaType + ":", StringComparison.Ordinal)).Select (m => m.Substring (javaType.Length + 1)).FirstOrDefault ();

        internal static void RegisterType (string javaType, Type managedType) { lock (types) types.TryAdd (javaType, managedType); }

        /// <summary>The peer type registered for a Java class, else one from a registered package, else a bound type marked with its name.</summary>
        internal static Type GetJavaToManagedType (string javaType)
        {
            if (javaType == null)
                return null;
            lock (types) {
                if (types.TryGetValue (javaType, out var t))
                    return t;
                foreach (var (package, lookup) in packages)
                    if (javaType.StartsWith (package + "/", StringComparison.Ordinal) && lookup (javaType) is Type found)
                        return found;
            }
            // The last fallback in this stub scans every loaded assembly that references
            // Mono.Android for a Java.Lang.Object subclass whose own Register name matches.
            // Mono.Android resolves names through its build-time type maps instead.
            return AppDomain.CurrentDomain.GetAssemblies ().Where (a => a.GetReferencedAssemblies ().Any (n => n.Name == "Mono.Android"))
                .SelectMany (a => a.GetTypes ())
                .FirstOrDefault (x => typeof (Java.Lang.Object).IsAssignableFrom (x) && x.GetCustomAttribute<RegisterAttribute> (false)?.Name == javaType);
        }
    }
}
