/*
 * Each physics step, points this transform along the rigidbodies' mass-weighted velocity, then
 * slerps it toward the jetpack's rotation by an amount set by planar speed.
 */
using UnityEngine;

public class BrontoCameraTarget : MonoBehaviour {
	public BrontoRigidbodyManager rbManager;
	public Jetpack jetpack;
	
	private Transform jetpackTransform;
	private Transform transformC;
	
	public void Start () {
		transformC = this.transform;
		jetpackTransform = jetpack.transform;
	}
		
	public void FixedUpdate () {		
		transformC.LookAt(transformC.position + rbManager.velocity);
		
		// Lerp clamps its factor, so the bounds stay within 20 to 40 and 6 to 12.
		float breakUpperBound = Mathf.Lerp(20, 40, Helpers.PercentInRange(jetpack.speedForward, -20, 4));
		float breakLowerBound = Mathf.Lerp(6, 12, Helpers.PercentInRange(jetpack.speedForward, -20, 4));
		
		transformC.rotation = Quaternion.Slerp(transformC.rotation, jetpackTransform.rotation, Mathfx.Hermite(Helpers.PercentInRange(jetpack.speedPlanar, breakUpperBound, breakLowerBound)));
	}

}
