// Stand-in for the game engine (UnityEngine): textures hold their size only; GL draws nothing.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class RenderTexture : Texture
	{
		static RenderTexture current;
		public bool isPowerOfTwo;
		bool created;

		/// <summary>
		/// Depth is ignored here; Unity keeps it for the depth buffer.
		/// </summary>
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		// A render texture is created when it is first rendered into.
		public static RenderTexture active
		{
			get { return current; }
			set
			{
				current = value;
				if (value != null) value.created = true;
			}
		}

		public bool IsCreated() { return created; }
		public void SetGlobalShaderProperty(string propertyName) { }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			return new RenderTexture(width, height, depthBuffer);
		}

		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	/// <summary>
	/// These calls do nothing here; Unity's GL draws geometry in immediate mode.
	/// </summary>
	public static class GL
	{
		public const int QUADS = 7;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
		public static void MultiTexCoord2(int unit, float x, float y) { }
	}
}
