/*
 * Swaps the renderer material's _MainTex between a dream and a death texture as the active
 * dimension changes; Awake shows or hides the renderer by enableOnStart, and Start caches it,
 * subscribes to dimension messages and applies the current dimension.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Post Processing/RGB Object Alpha Texture")]
public class RGBObjectAlphaTexture : MonoBehaviour
{
  Renderer rendererC;

  public Texture alphaDreamReference;
  public Texture alphaDeathReference;

  public bool enableOnStart = true;

  public void Awake () 
  {
    renderer.enabled = enableOnStart;
  }

  public void Start()
  {
    rendererC = renderer;
    Messenger.instance.Listen("dimension", gameObject);
    
    UpdateTexture(GameLevel.instance.activeDimension);
  }
  
  public void _DimensionChange(MessageDimensionChange msg)
  {
    UpdateTexture(msg.newDimension);
  }

  void UpdateTexture(Dimensions newDimension) 
  {
    switch (newDimension)
    {
      case Dimensions.red:
        // A missing texture leaves the current _MainTex unchanged rather than clearing it.
        if (alphaDreamReference)
          rendererC.material.SetTexture("_MainTex", alphaDreamReference);
        break;
      case Dimensions.blue:
        if (alphaDeathReference)
          rendererC.material.SetTexture("_MainTex", alphaDeathReference);
        break;
      default:
        Debug.LogWarning("Unrecognized New Dimension!");
        break;
    }
  }
}
