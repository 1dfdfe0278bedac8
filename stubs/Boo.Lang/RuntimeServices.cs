// Stand-in for the Boo language runtime that the engine's script compiler links against.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// The value as the given type: a reference kept when it already is one, else converted.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}

		// A negative index counts from the end.
		public static int NormalizeArrayIndex(Array array, int index) => index < 0 ? index + array.Length : index;
	}
}
