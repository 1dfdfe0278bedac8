/*
 * Keeps the renderer's material in step with the active dimension: Start subscribes to dimension
 * messages and applies the current one, and each change message reapplies it.
 */
using UnityEngine;

[System.Serializable]
public class MaterialSwap : MonoBehaviour {
  public Material dreamMaterial;
  public Material deathMaterial;

  public void Start()
  {
    Messenger.instance.Listen("dimension", this);

    UpdateMaterials(GameLevel.instance.activeDimension);
  }

  public void _DimensionChange(MessageDimensionChange msg)
  {
    UpdateMaterials(msg.newDimension);
  }

  void UpdateMaterials(Dimensions newDimension) {
    switch (newDimension)
    {
      // dream shares red's value and death shares blue's, so those names land in these cases too.
      case Dimensions.red:
        renderer.material = dreamMaterial;
        break;
      case Dimensions.blue:
        renderer.material = deathMaterial;
        break;
      default:
        Debug.LogWarning("Unhandled dimension passed!", this);
        break;

    }

  }
}
