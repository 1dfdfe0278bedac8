// Stand-in for the game engine (UnityEngine): what the engine's serializer does for scripts:
// the defaults a loaded or added script gets, and the copy that Instantiate makes.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serializer
	{
		static readonly Assembly engine = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// A [Serializable] class of the scripts (or the engine's GUIStyle): the serializer makes one.
		static bool IsSerializableClass(Type t)
		{
			if (t == typeof(GUIStyle)) return true;
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != engine
				&& !(t.Namespace ?? "").StartsWith("System");
		}

		// What the serializer stores: values, strings, engine objects, [Serializable] classes and arrays of them.
		static bool IsSerialized(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t)) return true;
			return t.IsArray && t.GetArrayRank() == 1 && IsSerialized(t.GetElementType());
		}

		// The fields that are kept and copied: of a script type the public ones of a stored type that
		// are not [NonSerialized], up to the engine's base class; of an engine type all its own.
		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fs)) return fs;
			bool ofEngine = type.Assembly == engine;
			var list = new List<FieldInfo>();
			for (var t = type; t != typeof(Component) && t != typeof(Object) && t != typeof(object) && (t.Assembly == engine) == ofEngine; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (ofEngine || f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerialized(f.FieldType)))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		// A null string becomes "", a null array an empty one, a null [Serializable] class a new
		// instance, filled the same way a few levels deep.
		internal static void FillDefaults(MonoBehaviour mb) { Fill(mb, 0); }

		static void Fill(object obj, int depth)
		{
			foreach (var f in Fields(obj.GetType()))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(obj);
				if (v == null)
				{
					if (ft == typeof(string)) f.SetValue(obj, "");
					else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
					else if (IsSerializableClass(ft) && depth < 5) f.SetValue(obj, v = New(ft));
				}
				if (v != null && IsSerializableClass(ft) && depth < 5) Fill(v, depth + 1);
			}
		}

		// Clones the whole hierarchy under the original's GameObject (original is a GameObject or a
		// component); references into it point at the clone's counterparts. Returns the clone of the
		// same kind as the original.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject clone = CloneTree(source, null, map, pairs);
			foreach (var (from, to) in pairs)
			{
				if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
				foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map, 0));
			}
			clone.name = source.name + "(Clone)";
			Transform st = source.transform, ct = clone.transform;
			ct.position = position ?? st.position;
			ct.rotation = rotation ?? st.rotation;
			ct.localScale = st.localScale;
			foreach (var (from, to) in pairs)
				if (to is MonoBehaviour mb)
				{
					Fill(mb, 0);
					World.Added(mb);
				}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null)
			{
				go.transform.SetParentLocal(parent);
				go.transform.localPosition = source.transform.localPosition;
				go.transform.localRotation = source.transform.localRotation;
				go.transform.localScale = source.transform.localScale;
			}
			foreach (var c in source.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = go;
				go.components.Add(nc);
				map[c] = nc;
				pairs.Add((c, nc));
			}
			foreach (var child in source.transform.children)
				CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		// A kept value as the clone gets it: objects remapped, arrays and [Serializable] or engine
		// classes copied deep.
		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string || depth > 8) return v;
			if (v is Array a)
			{
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (t.Assembly == engine || IsSerializableClass(t))
			{
				object n = New(t);
				foreach (var f in Fields(t)) f.SetValue(n, Copy(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}
	}
}
