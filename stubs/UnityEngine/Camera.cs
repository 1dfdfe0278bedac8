// Stand-in for the game engine (UnityEngine): cameras and the rendering stand-in (nothing is drawn;
// the camera scripts' callbacks run in the engine's order).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float fieldOfView = 60;
		public float farClipPlane = 1000;

		public static Camera current { get; private set; }

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (var go in World.Live())
					if (go.active && go.tag == "MainCamera")
						foreach (var c in go.components) if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		// Pixels from the bottom left; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180) * v.z;
			float aspect = (float)Screen.width / Screen.height;
			float x = t != 0 ? v.x / (t * aspect) : 0, y = t != 0 ? v.y / t : 0;
			return new Vector3((x + 1) * 0.5f * Screen.width, (y + 1) * 0.5f * Screen.height, v.z);
		}

		// For each enabled camera: OnPreRender, OnWillRenderObject for enabled renderers, OnPostRender,
		// then the image effects' OnRenderImage chained through screen-sized render textures.
		internal static void RenderAll()
		{
			var live = World.Live();
			var cams = new List<Camera>();
			foreach (var go in live)
				if (go.active) foreach (var c in go.components) if (c is Camera cam && cam.enabled) cams.Add(cam);
			try
			{
				foreach (var cam in cams)
				{
					if (cam.destroyed || !cam.enabled || !cam.go.active) continue;
					current = cam;
					Tell(cam.go, "OnPreRender");
					foreach (var go in live)
					{
						Renderer r = go.renderer;
						if (!go.destroyed && go.active && r != null && r.enabled) Tell(go, "OnWillRenderObject");
					}
					Tell(cam.go, "OnPostRender");
					RenderTexture source = new RenderTexture(Screen.width, Screen.height, 24);
					foreach (var c in cam.go.components.ToArray())
						if (c is MonoBehaviour mb && World.Runs(mb))
						{
							var destination = new RenderTexture(Screen.width, Screen.height, 24);
							if (World.Call(mb, "OnRenderImage", source, destination)) source = destination;
						}
				}
			}
			finally { current = null; }
		}

		static void Tell(GameObject go, string name)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && World.Runs(mb)) World.Call(mb, name);
		}
	}
}
