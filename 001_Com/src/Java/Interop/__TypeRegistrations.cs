/*
 * Registers an empty set of Java package mappings with TypeManager and turns a mapped Java type
 * name into a .NET Type.
 */
using System;

namespace Java.Interop {
	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string[] {
					},
					new Converter<string, Type> [] {
					}
			);
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);

			if (type == null)
				return null;
			return Type.GetType (type);
		}
	}
}
