// Stand-in for the engine's UnityScript runtime: the enumeration that compiled `for (x in y)` loops use.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// A null collection enumerates nothing.
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return new object[0].GetEnumerator();
			return ((IEnumerable)obj).GetEnumerator();
		}
	}
}
