/*
 * Pushes each rigidbody in the ragdoll with an impulse of explosionForce in its own random
 * direction, then destroys the ragdoll after timeToDestroy seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AllosaurusRagdoll : MonoBehaviour {
	public float explosionForce = 15.0f;
	public float timeToDestroy = 60;
	
	IEnumerator Start() {
		
		foreach(Component child in GetComponentsInChildren(typeof(Rigidbody))) {
			Rigidbody childBody	= (Rigidbody) child;
			// Add force in a random direction
			childBody.AddForce(Random.onUnitSphere * explosionForce, ForceMode.Impulse);
		}
		
		yield return new WaitForSeconds(timeToDestroy);
		Destroy(gameObject);
	}
}
