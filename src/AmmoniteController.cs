/*
 * Replaces the ammonite with a ragdoll prefab at the same position, rotation and scale when the
 * bronto hits it with a relative speed above ragdollThreshold.
 */
using UnityEngine;

[System.Serializable]
public class AmmoniteController : MonoBehaviour {
	public float ragdollThreshold = 0;
	
	bool wentRagdoll = false;
	
	public void OnCollisionEnter(Collision collisionInfo) {
		if(wentRagdoll) {
			return;
		}
		
		// Only hits from objects whose root is the bronto count; all other collisions are ignored.
		if(collisionInfo.collider.transform.root != GameLevel.instance.bronto.transformC) {
			return;
		}

		if(collisionInfo.relativeVelocity.sqrMagnitude > ragdollThreshold * ragdollThreshold) {
			GoRagdoll();
		}
	}
	
	public void GoRagdoll() {
		wentRagdoll = true;
		// Make new rag doll
		GameObject ragdoll = Instantiate(GameLevel.instance.ammoniteRagdollPrefab, transform.position, transform.rotation) as GameObject;
		
		// Grab scale from creature and apply to child
		ragdoll.transform.localScale = transform.localScale;
		
		// Destroy old creature
		Destroy(gameObject);
	}
}
