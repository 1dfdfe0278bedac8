/*
 * Rotates the object about axis each frame at a speed driven by the jetpack's force input and time
 * since thrust.
 */
using UnityEngine;

[AddComponentMenu("Procedural Animation/Input-Driven Rotation")]
[System.Serializable]
public class InputDrivenRotation : MonoBehaviour
{
  public float minSpeed; //degrees/second
  public float maxSpeed; //degrees/second
  public Vector3 axis;

  public InputDrivenRotation() {
    minSpeed = 10;
    maxSpeed = 100;
    axis = Vector3.up;
  }

  public void Update()
  {
    if (Jetpack.instance)
    {
      // Lerp clamps forceInput to 0..1; with the defaults, 0.5 gives 55 degrees per second.
      float rotationSpeed = Mathf.Lerp(minSpeed, maxSpeed, Jetpack.instance.forceInput); //degrees/second

      rotationSpeed *= 1 - Helpers.PercentInRange(Jetpack.instance.timeSinceThrust, 4, 10);

      transform.Rotate(axis, rotationSpeed * Time.deltaTime);
    }
  }
}
