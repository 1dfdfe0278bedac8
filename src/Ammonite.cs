/*
 * Moves a creature toward a wandering target point. A coroutine picks a new random point near the
 * current position every five seconds. FixedUpdate turns the local -right axis toward that point
 * at turnSpeed degrees per second and advances along it at speed. Movement shrinks as the facing
 * drifts from the target direction. The dart animation plays while moving; otherwise the creature
 * crossfades to idle.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("Gameplay Logic/Ammonites/Ammonite")]
[System.Serializable]
public class Ammonite : MonoBehaviour
{
	public float speed = 20;
	public float turnSpeed = 60;
	public float newPositionDistance = 35;
	
	private Vector3 desiredPosition;

	// caches	
	public Transform transformC;
	private Animation animationC;
	
	
	public void Start()
	{		
		transformC = transform;
		animationC = animation;
				
		StartCoroutine(TempStartSwim());
	}
	
	
	public void FixedUpdate()
	{		
		// animation
		if (!animationC.IsPlaying("dart"))
			animationC.CrossFade("idle");
		
		
		
		Vector3 desiredDirection = desiredPosition - transformC.position;

		// if we are close, don't move
		if (desiredDirection.sqrMagnitude < 0.25f)
			return;
				
				
		Vector3 desiredUnitDirection = desiredDirection.normalized;
				
		
		// turn		
		Vector3 direction = Vector3.RotateTowards(
			-transformC.right, desiredUnitDirection, 
			turnSpeed * Mathf.Deg2Rad * Time.deltaTime, 0.0f);

		// Applies only the rotation from the old -right axis to the new one, so roll around that
		// axis is kept.
		transformC.rotation = transformC.rotation * Quaternion.FromToRotation(-transformC.right, direction);

		
		// calculate movement: use back of fish, reduce while turning
		var forward = Vector3.Dot(desiredUnitDirection, -transformC.right) * -transformC.right;
		// A target behind gives a negative dot, so forward points backward; this stops movement
		// instead of backing up.
		if (Vector3.Angle(-transformC.right, forward) > 90)
			forward = Vector3.zero;
		
	
		
		// animate
		if (forward.sqrMagnitude > 0.05f)
			animationC.CrossFade("dart");
			
		
		
		
		transformC.position = transformC.position + forward * speed * Time.deltaTime;
	}
	
	
	public void SwimRandomly()
	{
		// insideUnitSphere has length up to 1, so the target lands anywhere within
		// newPositionDistance (35 by default) of the current spot.
		desiredPosition = newPositionDistance * Random.insideUnitSphere + transformC.position;
	}
	
	
	public IEnumerator TempStartSwim()
	{
		// start with randomness
		yield return new WaitForSeconds(Random.Range(0, 5));
		while (gameObject.active)
		{
			SwimRandomly();
			yield return new WaitForSeconds(5);
		}
	}
	
}
