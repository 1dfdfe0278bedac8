/*
 * Sends this camera's image into render textures instead of dest: multiplied into inputRT, then
 * copied to outputRT; Awake publishes the last-awakened instance statically.
 */
using UnityEngine;

[AddComponentMenu("Post Processing/Blue Cam")]
[System.Serializable]
public class BlueCam : MonoBehaviour
{
  public RenderTexture inputRT;
  public RenderTexture outputRT;
  public MimicTransformLagged mimicTransformC;

  [HideInInspector]
  public Camera camC;

  public static BlueCam instance;

  public void Awake() {
    instance = this;

    camC = (Camera)GetComponent(typeof(Camera));
    mimicTransformC = (MimicTransformLagged)GetComponent(typeof(MimicTransformLagged));
  }

  public void Start()
  {
    // Only an uncreated texture is resized, since Unity rejects size changes on a created render
    // texture.
    if (!outputRT.IsCreated())
    {
      outputRT.isPowerOfTwo = false;
      outputRT.width = Screen.width;
      outputRT.height = Screen.height;
    }
  }

  public void OnRenderImage(RenderTexture source, RenderTexture dest) {
    ImageEffects.Blit(source, inputRT, BlendMode.Multiply);
    ImageEffects.Blit(inputRT, outputRT);
  }
}
