/*
 * Component whose only behavior is logging on Start that it is no longer used.
 */
using UnityEngine;

[System.Serializable]
public class SingleDimensionRGBObject : MonoBehaviour 
{
  public void Start() {
    Debug.LogWarning("Single Dimension RGB object component is no longer used.", this);
  }

}
