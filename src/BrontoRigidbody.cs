/*
 * Relay added by BrontoRigidbodyManager. Awake caches this object's Rigidbody, Collider and
 * starting drag, SetDrag scales that drag, and collision callbacks are forwarded to the manager
 * along with this component.
 */
using UnityEngine;

[AddComponentMenu("Game Physics/Bronto Rigidbody")] 

public class BrontoRigidbody : MonoBehaviour {
	public BrontoRigidbodyManager 	manager;
	public float initialDrag;
	public Rigidbody 				rigidbodyC;
	public Collider 				colliderC;
	
	public void Awake () {
		rigidbodyC = this.rigidbody;
		colliderC = this.collider;
		initialDrag = rigidbodyC.drag;
	}
	
	/// <summary>
	/// A percent of 1 restores the starting drag.
	/// </summary>
	public void SetDrag(float percent) {
		rigidbodyC.drag = initialDrag * percent;
	}
                
	public void OnCollisionEnter(Collision collision) {
        manager.BrontoOnCollisionEnter(collision, this);
    }
    
	public void OnCollisionStay(Collision collision) {
        manager.BrontoOnCollisionStay(collision, this);
    }
}
