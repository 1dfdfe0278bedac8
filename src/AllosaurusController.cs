/*
 * Turns the creature into a ragdoll when the bronto hits any of its colliders hard enough, and
 * keeps its collision group in step with the active dimension. Start gives every child collider an
 * AllosaurusCollision that reports back through ChildCollision. Dimension messages arrive through
 * _DimensionChange.
 */
using UnityEngine;

[System.Serializable]
public class AllosaurusController : MonoBehaviour {
	public float ragdollThreshold = 0;
	
	bool wentRagdoll = false;
	
	CollisionGroup collisionGroup;
	
	public void Start() {
		foreach(Collider child in GetComponentsInChildren(typeof(Collider))) {
			AllosaurusCollision con = child.gameObject.AddComponent(typeof(AllosaurusCollision)) as AllosaurusCollision;
			con.alloController = this;
		}
		
		collisionGroup = GetComponent(typeof(CollisionGroup)) as CollisionGroup;
		Messenger.instance.Listen("dimension", this);
		UpdateCollisionGroupType(GameLevel.instance.activeDimension);
	}
	
	public void ChildCollision(Collider child, Collision collisionInfo) {
		// Several child colliders can report in the same step, so this flag stops a second ragdoll
		// from spawning before Destroy takes effect.
		if(wentRagdoll) {
			return;
		}
		
		if(GameLevel.instance.bronto && collisionInfo.collider.transform.root == GameLevel.instance.bronto.transformC) {
			// Squared speed is compared with the squared threshold. For example, a threshold of 4
			// triggers above a relative speed of 4 (above 16 squared), and the default 0 triggers
			// on any nonzero relative speed.
			if(collisionInfo.relativeVelocity.sqrMagnitude > ragdollThreshold * ragdollThreshold) {
				GoRagdoll();
			}
		}
	}
	
	public void GoRagdoll() {
		wentRagdoll = true;
		// Make new rag doll
		GameObject ragdoll = Instantiate(GameLevel.instance.allosaurusRagdollPrefab, transform.position, transform.rotation) as GameObject;
		
		// Grab scale from creature and apply to child
		ragdoll.transform.localScale = transform.localScale;
		
		// Destroy old creature
		Destroy(gameObject);
	}
	
	public void _DimensionChange(MessageDimensionChange msg) {
		UpdateCollisionGroupType(msg.newDimension);
	}
	
	public void UpdateCollisionGroupType(Dimensions newDimension) {
		switch (newDimension) {
			// Any other dimension value leaves the collision group type as it is.
			case Dimensions.red: collisionGroup.ChangeType(13); break;
			case Dimensions.blue: collisionGroup.ChangeType(11); break;
		}
	}
}
