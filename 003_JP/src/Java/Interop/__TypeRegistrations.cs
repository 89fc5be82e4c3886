/*
 * Registers Java-to-managed package type mappings, here with empty lists, and resolves a Java type
 * name through given mappings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Java.Interop {

	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages(new string[]{}, new System.Converter<string,Type>[]{});
		}

		[UnconditionalSuppressMessage("Trimming", "IL2057", Justification="We can't trim what we don't know about")]
		static Type? Lookup (string[] mappings, string javaType)
		{
			var t = TypeManager.LookupTypeMapping (mappings, javaType);
			// With no mapping, null is returned before Type.GetType is reached.
			if (t is null)
				return null;
			return Type.GetType (t);
		}
	}
}
