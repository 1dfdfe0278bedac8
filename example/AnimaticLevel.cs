// Level 4 (Animatic): the story slides with captions, over music.
using UnityEngine;
using Make = Example.Build;

namespace Example
{
	/// <summary>
	/// Builds the animatic scene in code with Build's helpers, reached through the Make alias.
	/// </summary>
	public static class AnimaticLevel
	{
		public static void Build()
		{
			var slide = Make.Object("Slide");
			Make.Add<Renderer>(slide).material = Make.Material("Slide", Color.white);
			// Make.Prefab takes the slide out of the running level, so it only serves as the
			// template given to slidePrefab below.
			Make.Prefab(slide);

			var go = Make.Object("SceneAnimatic");
			var animatic = Make.Add<SceneAnimatic>(go);
			animatic.slidePrefab = slide;
			animatic.captionSkin = Make.Skin("CaptionSkin");
			animatic.fadeTime = 1;
			// Each slide moves two units at depth 10: the first from x -1 to 1, the second from y
			// -1 to 1.
			animatic.slides = new AnimaticSlide[] {
				Slide("Slide1", "Once, a dinosaur watched the birds.", new Vector3(-1, 0, 10), new Vector3(1, 0, 10)),
				Slide("Slide2", "Every night it dreamed of the sky.", new Vector3(0, -1, 10), new Vector3(0, 1, 10)),
			};
			// The music source is a child of the animatic object; no clip is assigned here.
			Make.Add<AudioSource>(Make.Object("Music", go.transform));
		}

		// Four seconds on screen, drifting from one place to another and growing a little.
		static AnimaticSlide Slide(string image, string caption, Vector3 from, Vector3 to)
		{
			return new AnimaticSlide {
				caption = caption, captionPosition = 600, image = Make.Texture(image), visibleTime = 4,
				initialPosition = from, endingPosition = to, initialScale = Vector3.one, endingScale = 1.2f * Vector3.one,
			};
		}
	}
}
