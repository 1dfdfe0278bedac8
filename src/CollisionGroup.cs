using UnityEngine;

/// <summary>
/// Moves an object and all its children between layers together.
/// </summary>
public class CollisionGroup : MonoBehaviour {
	public void ChangeType(int layer) {
		foreach (Transform t in GetComponentsInChildren(typeof(Transform)))
			t.gameObject.layer = layer;
	}
}
