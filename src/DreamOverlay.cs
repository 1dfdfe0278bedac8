using UnityEngine;

/// <summary>
/// The last image effect on the main camera: the dream blur, then the fade (CameraControl sets
/// fadeMat's "_FadeColor").
/// </summary>
[AddComponentMenu("Post Processing/Dream Overlay")]
public class DreamOverlay : MonoBehaviour {
	public Material dreamMat;
	public Material fadeMat;
	
	/// <summary>
	/// Set by PerformanceManager on slow hardware; the image then goes through unblurred.
	/// </summary>
	[HideInInspector]
	public bool disableDreamOverlay = false;
	
	public static DreamOverlay instance;
	
	public void Awake() {
		instance = this;
	}
	
	public void OnRenderImage(RenderTexture source, RenderTexture dest) {
		RenderTexture buffer = RenderTexture.GetTemporary(source.width, source.height, 0);
		
		if (disableDreamOverlay)
			ImageEffects.Blit(source, buffer);
		else
			ImageEffects.BlitWithMaterial(dreamMat, source, buffer);
		
		ImageEffects.BlitWithMaterial(fadeMat, buffer, dest);
		RenderTexture.ReleaseTemporary(buffer);
	}
}
