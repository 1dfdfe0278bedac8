// Stand-in for the game engine (UnityEngine): materials and shaders, which keep their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		public Vector2 mainTextureOffset;
		internal Renderer owner;	// the renderer that made this copy for itself (Renderer.material)
		readonly Dictionary<string, object> properties;

		public Material(Shader shader)
		{
			this.shader = shader;
			properties = new Dictionary<string, object>();
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTextureOffset = source.mainTextureOffset;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return Get<Texture>("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public int passCount { get { return 1; } }

		public Color GetColor(string propertyName) { return Get<Color>(propertyName); }
		public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
		public float GetFloat(string propertyName) { return Get<float>(propertyName); }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public void SetVector(string propertyName, Vector4 vector) { properties[propertyName] = vector; }
		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
		/// <summary>
		/// Prepares nothing and always returns true; in Unity it sets the pass up for drawing.
		/// </summary>
		public bool SetPass(int pass) { return true; }

		// Its values as text (the texture offset once moved), for EngineHost.Show.
		internal string Describe()
		{
			var parts = new List<string>();
			foreach (var pair in properties) parts.Add(pair.Key + "=" + (pair.Value is Object o ? o.name : pair.Value));
			if (mainTextureOffset.sqrMagnitude > 0) parts.Add("mainTextureOffset=" + mainTextureOffset);
			return name + " {" + string.Join("; ", parts) + "}";
		}

		T Get<T>(string propertyName)
		{
			return properties.TryGetValue(propertyName, out object value) && value is T t ? t : default(T);
		}
	}

	public class Shader : Object
	{
		public bool isSupported { get { return true; } }

		/// <summary>
		/// Makes a shader for any name and never returns null, unlike Unity, which returns null for
		/// an unknown shader.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
