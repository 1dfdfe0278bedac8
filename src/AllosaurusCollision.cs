/*
 * Forwards each collision on this collider to the AllosaurusController in alloController, along
 * with this collider.
 */
using UnityEngine;

[System.Serializable]
public class AllosaurusCollision : MonoBehaviour {
	[HideInInspector]
	public AllosaurusController alloController;
	
	public void OnCollisionEnter(Collision collisionInfo) {
		alloController.ChildCollision(collider, collisionInfo);
	}
}
