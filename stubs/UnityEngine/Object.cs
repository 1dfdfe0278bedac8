// Stand-in for the game engine (UnityEngine): the base of every engine object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		// A component answers with its GameObject's name.
		public string name
		{
			get { return this is Component c && !ReferenceEquals(c.go, null) ? c.go.name : objectName; }
			set { if (this is Component c && !ReferenceEquals(c.go, null)) c.go.name = value; else objectName = value; }
		}

		// Null or destroyed counts as null.
		internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = Dead(a), bn = Dead(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o == null ? destroyed : ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Gives the short type name, as "Cube (GameObject)", where Unity gives the full one, as
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Serializer.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Serializer.Instantiate(original, position, rotation);
		}

		// At the end of the frame.
		public static void Destroy(Object obj)
		{
			if (!Dead(obj) && !World.pendingDestroy.Contains(obj)) World.pendingDestroy.Add(obj);
		}

		/// <summary>
		/// This stub ignores allowDestroyingAssets; Unity refuses to destroy an asset unless it is
		/// true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { World.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			if (target is Component c) target = c.gameObject;
			if (target is GameObject go) go.keep = true;
		}

		// Active objects of the running levels; the array's element type is the type asked for.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in World.Live())
			{
				if (!go.active) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			var result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		public static Object FindObjectOfType(Type type)
		{
			var all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
	}
}
