/*
 * Registers Java package type mappings with TypeManager; both the package and converter arrays are
 * empty here, so no mappings are added. Lookup resolves a Java type name to a managed Type, or
 * returns null when no mapping matches.
 */
#pragma warning disable 1591

namespace Java.Interop {
	/// <summary>Contains methods to register trimmable type-maps.</summary>
	internal class __TypeRegistrations {
		public static void RegisterPackages ()
		{
			global::Java.Interop.TypeManager.RegisterPackages(
				new string[] {
				},
				new global::System.Converter<string, global::System.Type> [] {
				}
			);
		}
		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			string tt = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			if (tt == null)
				return null;
			return global::System.Type.GetType (tt);
		}
	}
}
#pragma warning restore 1591
