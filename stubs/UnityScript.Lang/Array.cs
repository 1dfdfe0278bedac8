// Stand-in for the engine's UnityScript runtime: the script language's growable, untyped array.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly ArrayList items = new ArrayList();

		public int length => items.Count;

		public object this[int index] => items[index];

		public void Add(object value) { items.Add(value); }

		// Removes the first element equal to value.
		public void Remove(object value) { items.Remove(value); }

		public void Clear() { items.Clear(); }

		public void Sort() { items.Sort(); }

		// The elements as an array whose element type is type.
		public System.Array ToBuiltin(System.Type type) => items.ToArray(type);
	}
}
