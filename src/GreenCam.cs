/*
 * Renders this camera's frame into textures rather than dest: multiplied into inputRT, then copied
 * to outputRT, which Start sizes to the screen.
 */
using UnityEngine;

[AddComponentMenu("Post Processing/Green Cam")]
[System.Serializable]
public class GreenCam : MonoBehaviour
{
  public RenderTexture inputRT;
  public RenderTexture outputRT;

  public void Start()
  {
    outputRT.isPowerOfTwo = false;
    outputRT.width = Screen.width;
    outputRT.height = Screen.height;
  }

  public void OnRenderImage(RenderTexture source, RenderTexture dest) {
    ImageEffects.Blit(source, inputRT, BlendMode.Multiply);
    ImageEffects.Blit(inputRT, outputRT);
  }
}
