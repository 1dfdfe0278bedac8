/*
 * Gathers the creature's parts and collider groups into one component that other scripts reach
 * through it. Start caches the transform, sets alive to 1 and collects every collider under this
 * object. The Is...Collider methods then find which group a collider belongs to by linear
 * reference search. BrontoMotionManager multiplies alive into joint strength, and both
 * BrontoStunManager and the z key write it.
 */
using UnityEngine;

[AddComponentMenu("Game Physics/Bronto")] 

public class Bronto : MonoBehaviour {
	public Collider trigger;
	public Jetpack jetpack;
	public MimicPose mimicPose;
	public BrontoCameraTarget cameraTarget;
	public MaterialPerCamera dreamRenderer;
	
	public Collider[] collidersFeet;
	public Collider[] collidersHead;
	public Collider[] collidersScore;
	/// <summary>
	/// Filled in Start from every collider on this object and its children, so IsBrontoCollider can
	/// only be used after Start has run.
	/// </summary>
	private Collider[] allColliders;	
	
	public BrontoLandingAnimator landingAnimator;
	public BrontoRigidbodyManager rigidbodyManager;
	public BrontoMotionManager motionManager;
	[HideInInspector]
	public Transform transformC;
	
	public float alive = 0;	
	public void Start() {
		
		transformC = this.transform;
		
		alive = 1.0f;
		
		
		Component[] componentsInChildren = GetComponentsInChildren(typeof(Collider));
		allColliders = new Collider[componentsInChildren.Length];
		for (int i = 0; i < componentsInChildren.Length; i += 1) {
            allColliders[i] = (Collider)componentsInChildren[i];
        }
	}
	
    public void Update() {
    	DebugWatch.Add("Bronto Alive", alive);
        // Holding z sets alive to 0, which zeroes every joint drive through BrontoMotionManager;
        // releasing the key sets it back to 1.
        if (Input.GetKeyDown("z")) alive = 0;
		if (Input.GetKeyUp("z")) alive = 1;
	}		
	
    public bool IsFootCollider(Collider col) {
        uint i = 0;
        for (uint count = ((uint)(collidersFeet.Length)); i < count; ++i) if (col == collidersFeet[i]) return true;
        return false;
    }
    
    public bool IsHeadCollider(Collider col) {
        uint i = 0;
        for (uint count = ((uint)(collidersHead.Length)); i < count; ++i) if (col == collidersHead[i]) return true;
        return false;
    }
    
    public bool IsScoreCollider(Collider col) {
        uint i = 0;
        for (uint count = ((uint)(collidersScore.Length)); i < count; ++i) if (col == collidersScore[i]) return true;
        return false;
    } 
    
    public bool IsBrontoCollider(Collider col) {
    	uint i = 0;
    	for (uint count = ((uint)(allColliders.Length)); i < count; ++i) if (col == allColliders[i]) return true;
    	return false;
    }
}
