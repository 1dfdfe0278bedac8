/*
 * Blends the flying, landing and walking motions each physics step. Landing weight comes from the
 * height above Land, damped by planar speed and reshaped by Sinerp. Walking weight comes from
 * landed time times forward input. Landing and flying split whatever weight walking leaves, so the
 * three always sum to one.
 */
using UnityEngine;

[AddComponentMenu("Game Physics/Landing Animator")] 

public class BrontoLandingAnimator : MonoBehaviour {
	public float	percent				= 1;
	public float 	heightLow			= 2.0f;
	public float 	heightHigh			= 10.0f;
	public float	speedSlow			= 3;
	public float	speedFast			= 12;

	[HideInInspector]
	public RaycastHit 	downRayHit;
	[HideInInspector]
	public bool 		downRay;
	[HideInInspector]
	public float 		walking 		= 0;
	
	private BrontoMotion motionLanding;
	private BrontoMotion motionFlying;
	private BrontoMotion motionWalking;
	
	private BrontoMotionManager motionManager;
	private BrontoRigidbodyManager rigidbodyManager;
	private Jetpack jetpack;
	private Transform transformC;
	
	public void Start() {
		transformC = this.transform;
		
		jetpack = (Jetpack)GetComponent(typeof(Jetpack));
		motionManager = (BrontoMotionManager)transform.root.GetComponent(typeof(BrontoMotionManager));
		
		// These indices must match the order of motionManager.motions, which BrontoMotionManager
		// also reads as 0 swimming, 1 landing and 3 walk.
		motionLanding = motionManager.motions[1];
		motionFlying = motionManager.motions[0];
		motionWalking = motionManager.motions[3];
		
		rigidbodyManager = (BrontoRigidbodyManager)transform.root.GetComponent(typeof(BrontoRigidbodyManager));
	}
	
    public void FixedUpdate () {
		Ray downRayRay = new Ray(transformC.position, -Vector3.up);
		// Casts 50 units straight down against the Land layer only; with no hit, percent is 0 and
		// flying takes all of the non-walking weight.
		downRay = Physics.Raycast(downRayRay, out downRayHit, 50, 1 << Layers.Land);
		if (downRay) {
			percent = 1 - Helpers.PercentInRange(downRayHit.distance, heightLow, heightHigh);
        	DebugWatch.Add("Landing Animator", "Downray Percent", percent);
       
	        percent *= 1 - Helpers.PercentInRange(jetpack.speedPlanar, speedSlow, speedFast);
	
	        percent = 1 - Mathfx.Sinerp(0, 1, 1-percent);
		    DebugWatch.Add("Landing Animator", "Final Percent", percent);
		}
		else percent = 0;
		
		// timeLanded is -1 while airborne. Clamp01 means only forward Vertical input adds walking.
		walking = Helpers.PercentInRange(rigidbodyManager.timeLanded, 1.5f, 2.5f);
		walking *= Mathf.Clamp01(Input.GetAxis("Vertical"));
		
		DebugWatch.Add("Landing Animator", "Walk Strength", walking);
		
		float walkingNeg = 1 - walking;
        // Example: percent 0.25 and walking 0.4 give landing 0.15, flying 0.45 and walking 0.4.
        motionLanding.strength = percent * walkingNeg;
        motionFlying.strength = (1 - percent) * walkingNeg;
		motionWalking.strength = walking;
		
		DebugWatch.Add("Motion Landing", motionLanding.strength);
		DebugWatch.Add("Motion Flying", motionFlying.strength);
		DebugWatch.Add("Motion Walking", motionWalking.strength);
        
	}
}
