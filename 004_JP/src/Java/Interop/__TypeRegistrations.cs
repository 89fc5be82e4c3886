/*
 * Connects to the runtime's mapping from Java packages to managed types. RegisterPackages passes
 * two empty arrays, so it registers no packages and no lookup functions. Lookup turns a Java type
 * name into a managed Type through a mapping array, and gives null when the name is not listed.
 */
using System;
using System.Linq;
using Java.Interop;

namespace Java.Interop {
	internal class __TypeRegistrations {

		public static void RegisterPackages()
		{
			global::Java.Interop.TypeManager.RegisterPackages(
				new string[]{

				},
				new global::System.Converter<string, global::System.Type>[]{
					
				}
			);
		}

		/// <summary>
		/// Keeps the members of the returned type from being trimmed and silences the trimming
		/// warning for Type.GetType with a name not known at build time.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2057")]
		[return: global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers (global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields)]
		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			var managedTypeName = TypeManager.LookupTypeMapping (mappings, javaType);
			if (managedTypeName == null)
				return null;
			return global::System.Type.GetType (managedTypeName);
		}
	}
}
