// Stand-in for the game engine (UnityEngine): what the engine's serializer does for scripts:
// the defaults a loaded or added script gets, and the copy that Instantiate makes.
using System;
using System.Collections;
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

		// What the serializer stores: values, strings, engine objects, [Serializable] classes, arrays and lists of them.
		static bool IsSerialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerialized(t.GetGenericArguments()[0]);
			return false;
		}

		// Public instance fields that are not [NonSerialized], of the type and its bases up to MonoBehaviour.
		static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t.Assembly != engine && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && IsSerialized(f.FieldType)) list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		// Every instance field of an engine type below Component (and all of an engine data class).
		static FieldInfo[] AllFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fieldCache[type] = list.ToArray();
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		#region Defaults

		// A null string becomes "", a null array an empty one, a null [Serializable] class a new
		// instance, filled the same way a few levels deep.
		internal static void FillDefaults(MonoBehaviour mb) { Fill(mb, 0); }

		static void Fill(object obj, int depth)
		{
			foreach (var f in SerializedFields(obj.GetType()))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(obj);
				if (v == null)
				{
					if (ft == typeof(string)) f.SetValue(obj, "");
					else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, New(ft));
					else if (IsSerializableClass(ft) && depth < 5)
					{
						v = New(ft);
						f.SetValue(obj, v);
						if (ft != typeof(GUIStyle)) Fill(v, depth + 1);
					}
				}
				else if (IsSerializableClass(ft) && ft != typeof(GUIStyle) && depth < 5) Fill(v, depth + 1);
			}
		}

		#endregion

		#region Instantiate

		// Clones the whole hierarchy under the original's GameObject; references into it point at
		// the clone's counterparts. Returns the clone of the same kind as the original.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is GameObject || original is Component)
			{
				GameObject source = original as GameObject ?? ((Component)original).gameObject;
				var map = new Dictionary<Object, Object>();
				var pairs = new List<(Component from, Component to)>();
				GameObject clone = CloneTree(source, null, map, pairs);
				foreach (var (from, to) in pairs) CopyComponent(from, to, map);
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
			var copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
			foreach (var f in AllFields(original.GetType())) f.SetValue(copy, Copy(f.GetValue(original), null, 0, true));
			copy.name = original.name + "(Clone)";
			return copy;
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
				var before = World.adding;
				World.adding = go;
				Component nc;
				try { nc = (Component)Activator.CreateInstance(c.GetType(), true); }
				finally { World.adding = before; }
				nc.go = go;
				go.components.Add(nc);
				map[c] = nc;
				pairs.Add((c, nc));
			}
			foreach (var child in source.transform.children.ToArray())
				CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		static void CopyComponent(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
			bool engineType = from.GetType().Assembly == engine;
			foreach (var f in engineType ? AllFields(from.GetType()) : SerializedFields(from.GetType()))
				if (!f.IsInitOnly) f.SetValue(to, Copy(f.GetValue(from), map, 0, engineType));
		}

		// A serialized value as the clone gets it: objects remapped, arrays, lists and
		// [Serializable] classes copied deep (engine data deep as a whole).
		static object Copy(object v, Dictionary<Object, Object> map, int depth, bool engineData)
		{
			if (v == null) return null;
			if (v is Object o) return map != null && map.TryGetValue(o, out var m) ? m : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string || depth > 8) return v;
			if (v is Array a)
			{
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth + 1, engineData), i);
				return n;
			}
			if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (var e in list) n.Add(Copy(e, map, depth + 1, engineData));
				return n;
			}
			if (engineData && v is IDictionary dict && t.IsGenericType)
			{
				var n = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in dict) n[e.Key] = Copy(e.Value, map, depth + 1, engineData);
				return n;
			}
			if (IsSerializableClass(t) && !engineData)
			{
				object n = New(t);
				foreach (var f in SerializedFields(t)) f.SetValue(n, Copy(f.GetValue(v), map, depth + 1, false));
				return n;
			}
			if (engineData && (t.Assembly == engine || IsSerializableClass(t)))
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				foreach (var f in AllFields(t)) f.SetValue(n, Copy(f.GetValue(v), map, depth + 1, true));
				return n;
			}
			return v;
		}

		#endregion
	}
}
