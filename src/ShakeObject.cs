using UnityEngine;

/// <summary>
/// Shakes its transform for duration seconds, weakening as it goes, then puts it back and removes
/// itself. CameraShakeController adds it.
/// </summary>
public class ShakeObject : MonoBehaviour {
	public float duration = 0.5f;
	public float strength = 1;
	
	private float elapsed = 0;
	private Vector3 offset = Vector3.zero;
	private Vector3 shakenPosition;
	
	public void LateUpdate() {
		// The last offset comes out again, unless something else has placed the transform since.
		if (elapsed > 0 && transform.localPosition == shakenPosition)
			transform.localPosition -= offset;
		
		elapsed += Time.deltaTime;
		if (elapsed >= duration) {
			Destroy(this);
			return;
		}
		
		offset = Random.insideUnitSphere * strength * (1 - elapsed / duration);
		transform.localPosition += offset;
		shakenPosition = transform.localPosition;
	}
}
