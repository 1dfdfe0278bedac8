/*
 * Holds a root Transform reference; Awake is empty, so it does no setup.
 */
using UnityEngine;

[AddComponentMenu("Game Physics/Bronto Animator")] 

public class BrontoAnimator : MonoBehaviour {	
	public Transform root;
		
	public void Awake() {
	}
}
