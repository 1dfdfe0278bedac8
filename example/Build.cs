// Helpers the levels are built with: objects, components, prefabs and blank placeholders for
// the art that the levels would hold.
using UnityEngine;

namespace Example
{
	public static class Build
	{
		// An object at a local position under parent (or at the root).
		public static GameObject Object(string name, Transform parent = null, Vector3 position = default(Vector3))
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = position;
			return go;
		}

		public static T Add<T>(GameObject go) where T : Component
		{
			return (T)go.AddComponent(typeof(T));
		}

		// Takes the finished hierarchy out of the running level.
		public static GameObject Prefab(GameObject go)
		{
			EngineHost.Prefab(go);
			return go;
		}

		// A blank texture placeholder.
		public static Texture2D Texture(string name)
		{
			var texture = new Texture2D(1, 1);
			texture.name = name;
			return texture;
		}

		// A blank skin placeholder.
		public static GUISkin Skin(string name)
		{
			return new GUISkin { name = name };
		}

		public static Material Material(string name, Color color)
		{
			var material = new Material(Shader.Find("Diffuse"));
			material.name = name;
			material.color = color;
			return material;
		}
	}
}
