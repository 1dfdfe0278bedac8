/*
 * Copies each rendered camera image into outputRT, and Start sizes that texture to the screen if
 * it has not been created yet.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Post Processing/Background Render Texture")]
public class BackgroundRT : MonoBehaviour {
	public RenderTexture outputRT;
	
	public void Start() {
		if(!outputRT.IsCreated()) {
			outputRT.isPowerOfTwo = false;
			outputRT.width = Screen.width;
			outputRT.height = Screen.height;
		}
	}
	
	public void OnRenderImage(RenderTexture source, RenderTexture dest) {
		ImageEffects.Blit(source, outputRT);
	}
	
}
