/*
 * RegisterPackages passes TypeManager empty package and resolver lists; Lookup maps a Java type
 * name through a mapping table to a managed Type, or null.
 */
using System;

namespace Java.Interop {

	partial class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string[]{
					},
					new Converter<string, Type>[]{
					});
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			string typeName = TypeManager.LookupTypeMapping (mappings, javaType);
			if (typeName == null)
				return null;
			return Type.GetType (typeName);
		}
	}
}
