// Stand-in for the engine's standard assets (ImageEffects): nothing is drawn; a blit leaves its destination active.
using UnityEngine;

public static class ImageEffects
{
	public static void Blit(RenderTexture source, RenderTexture dest) { RenderTexture.active = dest; }
	public static void Blit(RenderTexture source, RenderTexture dest, BlendMode blendMode) { RenderTexture.active = dest; }
	public static void BlitWithMaterial(Material material, RenderTexture source, RenderTexture destination) { RenderTexture.active = destination; }
	public static void DrawQuad() { }
}
