/*
 * Destroys this ragdoll timeToDestroy seconds after it starts, 60 by default.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AmmoniteRagdoll : MonoBehaviour {
	public float timeToDestroy = 60;
	
	IEnumerator Start() {
		yield return new WaitForSeconds(timeToDestroy);
		Destroy(gameObject);
	}
}
