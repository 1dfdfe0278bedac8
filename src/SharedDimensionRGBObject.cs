/*
 * Component whose only behavior is logging on Start that it is no longer used.
 */
using UnityEngine;

[System.Serializable]
public class SharedDimensionRGBObject : MonoBehaviour 
{
  public void Start() {
    Debug.LogWarning("Shared Dimension RGB object component is no longer used.", this);
  }

}
