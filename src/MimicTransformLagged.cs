using UnityEngine;

/// <summary>
/// Follows another transform with lag. A speed of 0 holds still; at 50 or more it keeps up within
/// a 0.02 s frame.
/// </summary>
[AddComponentMenu("Game Physics/Mimic Transform Lagged")]
public class MimicTransformLagged : MonoBehaviour {
	public Transform mimicTransform;
	public float positionSpeed = 100;
	public float rotationSpeed = 100;
	
	public void SetSpeeds(float positionSpeed, float rotationSpeed) {
		this.positionSpeed = positionSpeed;
		this.rotationSpeed = rotationSpeed;
	}
	
	public void LateUpdate() {
		if (!mimicTransform) return;
		
		transform.position = Vector3.Lerp(transform.position, mimicTransform.position, Time.deltaTime * positionSpeed);
		transform.rotation = Quaternion.Slerp(transform.rotation, mimicTransform.rotation, Time.deltaTime * rotationSpeed);
	}
}
