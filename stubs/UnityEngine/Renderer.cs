// Stand-in for the game engine (UnityEngine): renderers and the other visible parts, which keep their values.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[0];

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { Set(0, value); }
		}

		// The renderer's own copy, made on first use.
		public Material material
		{
			get { return shared.Length > 0 ? Own(0) : null; }
			set { Set(0, value); }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < shared.Length; i++) Own(i);
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); }
		}

		Material Own(int i)
		{
			Material m = shared[i];
			if (m == null || m.owner == this) return m;
			m = new Material(m) { name = m.name + " (Instance)", owner = this };
			Set(i, m);
			return m;
		}

		void Set(int i, Material m)
		{
			if (shared.Length <= i) System.Array.Resize(ref shared, i + 1);
			shared[i] = m;
		}
	}

	public class ParticleRenderer : Renderer { }

	public class Projector : Behaviour
	{
		public int ignoreLayers;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
