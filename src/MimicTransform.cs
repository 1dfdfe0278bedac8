using UnityEngine;

/// <summary>
/// Follows another transform's position and rotation, as the bronto's shadow does.
/// </summary>
[AddComponentMenu("Game Physics/Mimic Transform")]
public class MimicTransform : MonoBehaviour {
	public Transform mimicTransform;
	
	public void LateUpdate() {
		if (!mimicTransform) return;
		
		transform.position = mimicTransform.position;
		transform.rotation = mimicTransform.rotation;
	}
}
