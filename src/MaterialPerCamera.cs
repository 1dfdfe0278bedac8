/*
 * Before each camera renders the object, each child renderer found at Start gets the material
 * paired with that camera's index in GameLevel's camera list, or defaultMaterial when none
 * matches.
 */
using UnityEngine;

[System.Serializable]
public class CamMaterialPair
{
  public Material material;
  public int cameraIndex;
}

[System.Serializable]
public class MaterialPerCamera : MonoBehaviour
{
  public CamMaterialPair[] cameraMaterialPairs;
  public Material defaultMaterial;

  object[] rendC;

  public void Start()
  {
    rendC = GetComponentsInChildren(typeof(Renderer));
  }

  public void OnWillRenderObject()
  {
    // The first matching pair wins, so later pairs for the same camera are ignored.
    foreach (CamMaterialPair pair in cameraMaterialPairs)
    {
      if (GameLevel.instance.cameras[pair.cameraIndex] == Camera.current)
      {
        foreach (Renderer r in rendC)
        {
          r.material = pair.material;
        }

        return;
      }
    }

    //use default
    foreach (Renderer r in rendC)
    {
      r.material = defaultMaterial;
    }
  }
}
