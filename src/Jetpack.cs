/*
 * Flies a rigidbody creature with two jets. Start sums the mass of every rigidbody under the root
 * to scale lift, and makes all those colliders ignore one another. Each FixedUpdate reads thrust,
 * turn and tilt input and builds a smoothed throttle. It then angles the jet pivots and applies
 * lift at the two thrust points. Next it adds turning torque, upright righting, forward pushes,
 * planar damping and extra gravity that grows while thrust is not held. _PlayerLock freezes the
 * body by making it kinematic, and lock also zeroes turn and tilt input.
 */
using UnityEngine;


[AddComponentMenu("Game Physics/Jetpack")]
[System.Serializable]
public class Jetpack : MonoBehaviour
{
	// Attach to jetpack which has children objects
    public Transform jetLeft;
    public Transform jetRight;
    public Transform normalLeft;
    public Transform normalRight;
    public Transform outwardLeft;
    public Transform outwardRight;
    public Transform thrustLeft;
    public Transform thrustRight;
    /// <summary>
    /// Multiplier on the lift of each jet.
    /// </summary>
    public float force = 1.2f;
    [HideInInspector]
    public float forceInput = 0f;
    [HideInInspector]
    public float forceCurve = 0f;
    [HideInInspector]
    public float forceSmooth = 0f;
    [HideInInspector]
    public float turnInput = 0f;
    [HideInInspector]
    public float turnSmooth = 0f;
    
    public float inputForceUp = 1.5f;
    public float inputForceDown = 2.0f;
    public float rightingAction = 0.3f;
    /// <summary>
    /// Captured in Awake so SetRightingAction always scales the inspector value instead of
    /// compounding its own output.
    /// </summary>
    private float initialRightingAction;
    public float angleVisualDisplay = 60;
    public float angleThrustForward = 54;
    public float angleThrustBackward = 50;
    public float turnForceLow = 20f;
    public float turnForceHigh = 40f;
    public float turnHighSpeed = 15f;
    /// <summary>
    /// hoverTimeFail and hoverTimeStop bound the timeSinceThrust range over which the minimum jet
    /// thrust fades out.
    /// </summary>
    public float hoverTimeFail = 1.2f;
    public float hoverTimeStop = 3.5f;
    public float thrustLow = 0.4f;
    public float momentumPreserve = 0.8f;
    public float nudgeSpeed = 1f;
    public float nudgeForce = 0.3f;
    /// <summary>
    /// gravityTimeStart, gravityTimeMax and gravityStrength shape the extra downward acceleration
    /// added while thrust is released.
    /// </summary>
    public float gravityTimeStart = 2f;
    public float gravityTimeMax = 9f;
    public float gravityStrength = -15f;
    
    public float speed = 0f;    
    public float speedForward = 0f;
    public float speedPlanar = 0f;
    public float speedVertical = 0f;
    
    // private variables	
	private float forceJet = 0f;
    private float totalMass = 0.0f;
    [HideInInspector]
    public float timeSinceThrust = 0f;
    private bool locked = false;
    
    private BrontoLandingAnimator landingAnimator;
    private Rigidbody rigidbodyC;
    private Transform transformC;
    [HideInInspector]
    public Bronto bronto;
    	
	public static Jetpack instance = null;
    
	
	public void Awake()
	{		
		// set instance
        instance = this;
        
        initialRightingAction = rightingAction;
	}
	
	public void Start()
	{
        // initialize variables
        rigidbodyC = rigidbody;
        transformC = transform;
        
        // Needs a Bronto under the same root; its landingAnimator supplies the walking weight read
        // each step.
        bronto = (Bronto)transform.root.GetComponentInChildren(typeof(Bronto));
        landingAnimator = bronto.landingAnimator;
        
		// Calculate estimated mass of creature
        foreach (Rigidbody rb in transform.root.GetComponentsInChildren(typeof(Rigidbody)))
            totalMass += rb.mass;
        // Since jetpackForce divides this by deltaTime, a 50 kg total and a 0.02 s step give 50 /
        // 9.81 / 0.02 ≈ 255 per jet at full curve, before force.
        forceJet = totalMass / Physics.gravity.magnitude;
        
        // set all colliders to ignore each other
        Component[] allColliders = transform.root.GetComponentsInChildren(typeof(Collider));
        // Each pair is visited in both orders, so n colliders make n*(n-1) IgnoreCollision calls.
        foreach (Collider colliderA in allColliders)
        {
            foreach (Collider colliderB in allColliders)
                if (colliderA != colliderB)
                    Physics.IgnoreCollision(colliderA, colliderB);
        }
        
        
        Messenger.instance.Listen("flow", this);
	}
    
    
    public void _PlayerLock(MessagePlayerLock msg)
    {
        locked = msg.isLocked;
        // Kinematic bodies are not moved by the forces FixedUpdate keeps adding, which freezes the
        // creature while locked.
        rigidbodyC.isKinematic = locked;
        
        if (!locked)
            timeSinceThrust = 0f;       // otherwise player will just start falling as soon as thrust pressed
    }
    
    public void SetRightingAction(float percent)
    {
        // For example, the default 0.3 with percent 2.3 gives 0.69; Clamp01 keeps the result a
        // valid Slerp factor.
        rightingAction = Mathf.Clamp01(initialRightingAction * percent);
    }
    
    
	public void FixedUpdate()
	{
        DebugWatch.Start(" Jetpack");
        // variables
		float alive = bronto.alive;
        float walking = landingAnimator.walking;
		
		// speed: raw trotal magnitude
		speed = rigidbodyC.velocity.magnitude;
		DebugWatch.Add("Speed", speed);

		// speed forward
		Vector3 localSpeed = transformC.InverseTransformDirection(rigidbodyC.velocity);
		speedForward = localSpeed.z;
		DebugWatch.Add("Speed Forward", speedForward);
		
        // speed planar: x-z movement
		speedPlanar = Mathf.Sqrt(rigidbodyC.velocity.x * rigidbodyC.velocity.x + rigidbodyC.velocity.z * rigidbodyC.velocity.z);
		DebugWatch.Add("Speed Planar", speedPlanar);
        
        // speed vertical: y movement
		speedVertical = rigidbodyC.velocity.y;
		DebugWatch.Add("Speed Vertical", speedVertical);
        
        
        
		// Find jet amount
		if (!locked &&  Input.GetButton("Thrust"))
        {
            // reset failure period
            if (timeSinceThrust > hoverTimeStop)
                timeSinceThrust = hoverTimeStop;
            else
            {
                // Above hoverTimeStop the timer snaps back to it, so a long fall needs no long
                // recovery. Below it, holding drains four times faster than release fills it.
                timeSinceThrust -= Time.deltaTime * 4;
                if (timeSinceThrust < 0) timeSinceThrust = 0f;
            }
            // Rising by 1.5 per second from zero, the throttle reaches the clamp at 1 in about
            // 0.67 s.
            forceInput += inputForceUp * Time.deltaTime;
        }
		else
        {
            // Once released, the decay below removes about twice the current throttle per second,
            // an exponential fall rather than a linear one.
            timeSinceThrust += Time.deltaTime;

            // diminish thrust
            forceInput -= forceInput * inputForceDown * Time.deltaTime;
        }
        
        // When alive is 0, the throttle is wiped each step.
        forceInput *= alive;
	
        // time since thrust
		DebugWatch.Add("Time Since Thrust", timeSinceThrust);
        
        // jetpack failure
		float jetpackFail = Mathfx.Sinerp(0, 1, 1 - Helpers.PercentInRange(timeSinceThrust, hoverTimeFail, hoverTimeStop));
        DebugWatch.Add("Hover Fail", jetpackFail);
		
		forceInput = Mathf.Clamp01(forceInput);
		DebugWatch.Add("Force Input", forceInput);
		
		// apply curve
		forceCurve = Mathfx.Hermite(thrustLow * jetpackFail, 1, forceInput);
		DebugWatch.Add("Force Curve", forceCurve);
		
		// small smooth movement
		forceSmooth += (forceCurve - forceSmooth) * 0.04f;
		DebugWatch.Add("Force Smooth", forceSmooth);
		
		// find jetpack force
		float jetpackForce = forceJet * forceCurve / Time.deltaTime;
		
		
		
		
		// Compute turn speed
		turnInput = locked ? 0 : Input.GetAxis("Horizontal");
		DebugWatch.Add("Turn Input", turnInput);
		turnSmooth += (turnInput - turnSmooth) * 0.04f;
		DebugWatch.Add("Turn Smooth", turnSmooth);
		
		
		
		
		// angle left/right
		float angleInput = locked ? 0 : Input.GetAxis("Vertical");
		// The vertical axis runs from -1 to 1, so the drawn jets tilt at most angleVisualDisplay
		// degrees either way.
		float angleVisual = angleInput * angleVisualDisplay;
        // Full forward tilts the thrust 54 degrees; full backward tilts it 50 degrees.
        float angleThrust = angleInput * (angleInput > 0 ? angleThrustForward : angleThrustBackward); // backward != forward
        
        // angle thrust
        DebugWatch.Add("Angle Thrust", angleThrust);
		
        // reduce hover while falling down
        float verticalReduceFactor = 1f - Mathf.Clamp((-7 + Mathf.Abs(speedVertical)) / 15, 0f, 0.5f);
        DebugWatch.Add("Vertical Reduce Factor", verticalReduceFactor);
        // verticalReduceFactor stays 1 up to 7 m/s vertical speed and falls to 0.5 at 14.5 m/s.
        // hoverOffset splits the two jets by up to 40 degrees per unit of turnSmooth. That limit
        // halves at 3.5 m/s planar and bottoms at 10 degrees from 5.25 m/s.
        float hoverOffset = 40 * (1f - Mathf.Clamp(speedPlanar / 7f, 0f, 0.75f)) * turnSmooth * verticalReduceFactor;
        DebugWatch.Add("Hover Offset", hoverOffset);
        
        Vector3 euler;
        
        
        
        // rotate normal
		normalLeft.localRotation = Quaternion.identity;
        euler = normalLeft.localRotation.eulerAngles;
        euler.x = angleVisual + hoverOffset;
        // Lerp clamps its factor, so yaw reaches 30 degrees at most. For example, forceSmooth 0.5
        // with verticalReduceFactor 0.5 gives 0.775, or 23.25 degrees.
        euler.y = Mathf.Lerp(0, 30, forceSmooth + (1 - verticalReduceFactor) * 0.55f);
        
        normalLeft.Rotate(euler);
        
        // rotate thrust
		Quaternion thrustLeftRotation = thrustLeft.localRotation;
		Vector3 thrustLeftEuler = thrustLeftRotation.eulerAngles;
		// Only the x tilt is replaced; the y and z angles of the thrust pivot stay as they were.
		thrustLeftEuler.x = angleThrust;
		thrustLeftRotation.eulerAngles = thrustLeftEuler;
		thrustLeft.localRotation = thrustLeftRotation;
			
		// Applied at the thrust point rather than the centre, so tilted or uneven lift also turns
		// the body.
		rigidbodyC.AddForceAtPosition(thrustLeft.TransformDirection(Vector3.up) * jetpackForce * force * alive, thrustLeft.position);
        
        
        
        
        // rotate normal
		normalRight.localRotation = Quaternion.identity;
        euler = normalRight.localRotation.eulerAngles;
        euler.x = angleVisual - hoverOffset;
        // This mirrors the left yaw: 360 to 330 degrees is 0 to -30.
        euler.y = Mathf.Lerp(360, 330, forceSmooth + (1 - verticalReduceFactor) * 0.55f);
		Quaternion normalRightRotation = normalRight.localRotation;
		normalRightRotation.eulerAngles = euler;
		normalRight.localRotation = normalRightRotation;
                
        // rotate thrust
		Quaternion thrustRightRotation = thrustRight.localRotation;
		Vector3 thrustRightEuler = thrustRightRotation.eulerAngles;
		thrustRightEuler.x = angleThrust;
		thrustRightRotation.eulerAngles = thrustRightEuler;
		thrustRight.localRotation = thrustRightRotation;
			
		rigidbodyC.AddForceAtPosition(thrustRight.TransformDirection(Vector3.up) * jetpackForce * force * alive, thrustRight.position);
        
        
        
        
        
        
		// check turning force
		// slow when moving slowly
		float turnForceHighPercent = Mathf.Abs(speedPlanar / turnHighSpeed);
        // For example, 7.5 m/s planar against turnHighSpeed 15 gives 0.5. Hermite keeps that at
        // 0.5, so turnForce is 30, halfway between 20 and 40.
        float turnForceHighSin = Mathfx.Hermite(0f, 1f, Mathf.Clamp01(turnForceHighPercent));
        float turnForce = Mathf.Lerp(turnForceLow, turnForceHigh, turnForceHighSin);
        DebugWatch.Add("Turn Force", turnForce);
		// Acceleration mode ignores mass, so turn rate does not depend on totalMass.
		rigidbodyC.AddRelativeTorque(Vector3.up * turnInput * turnForce * alive, ForceMode.Acceleration);
		
        
        
        // rotate jet
        jetLeft.localRotation = Quaternion.Slerp(jetLeft.localRotation, normalLeft.localRotation, 0.5f * alive);
        jetRight.localRotation = Quaternion.Slerp(jetRight.localRotation, normalRight.localRotation, 0.5f * alive);
                        
        
        
        // check speed outward
        float speedOutward = Mathf.Clamp01(speedPlanar / 20f); // this for distance curve
        DebugWatch.Add("Outward Ratio", speedOutward);
        
        if (speedForward > 7)
        {
        	
	        // For example, 20 m/s planar and 12 m/s forward give 1 * 0.5 = 0.5.
	        float outwardAmount = speedOutward * Mathf.Clamp01((speedForward - 7) / 10); // how much we are turning
	        if (!Mathf.Approximately(outwardAmount, 0))
	        {
				// Clamp01 lets only the jet on the turning side splay: positive turnSmooth moves
				// the left jet, negative moves the right.
				jetLeft.localRotation = Quaternion.Slerp(jetLeft.localRotation, outwardLeft.localRotation, Mathf.Clamp01(turnSmooth) * outwardAmount);	        
				jetRight.localRotation = Quaternion.Slerp(jetRight.localRotation, outwardRight.localRotation, Mathf.Clamp01(-turnSmooth) * outwardAmount);
			}

		}
		
		
		
        // find target direction
        Vector3 targetSpot = transform.forward;
        targetSpot.y = 0;
        // The heading is flattened to the horizontal, so the righting Slerp levels pitch and roll
        // while keeping yaw.
        targetSpot.Normalize();

		// With the default 0.3, walking 0 gives 0.3 and walking 1 gives 0.69.
		SetRightingAction(1 + walking * 1.3f);
		
        // rotate jetpack
		if (!locked &&  !Input.GetKey("z"))
            rigidbodyC.MoveRotation(Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetSpot, Vector3.up), rightingAction * alive));
        DebugWatch.Add("Righting Action", rightingAction);
        
        
        
        // HACK to keep player from slowing down
        // preserve momentum while moving (when player doesn't change it)
        Vector3 momentumPreserveVector = Vector3.forward * speedPlanar;
        // The push is scaled by drag so it works against drag along local forward. Its sign
        // follows tilt input, and it fades as the throttle rises.
        momentumPreserveVector *= rigidbodyC.drag * momentumPreserve * angleInput * (1f - forceInput);
		if (speedPlanar > nudgeSpeed)
            rigidbodyC.AddRelativeForce(momentumPreserveVector * bronto.alive, ForceMode.Acceleration);
        DebugWatch.Add("Momentum Preserve", momentumPreserveVector);
        
        
        // nudge
        // nudge jetpack forward (when not going fast or walking)
        float nudgePercent = Helpers.PercentInRange(speedPlanar, 0, nudgeSpeed);
        // (1 - nudgePercent) makes this largest at low planar speed. Forward tilt therefore moves
        // the body from rest, where the momentum push above does not act.
        rigidbodyC.AddRelativeForce(Vector3.forward * angleInput * (1f - forceInput) * (1f - nudgePercent) * nudgeForce * alive, ForceMode.Acceleration);
        
        
        
        
        // dampening when not thrusting
        Vector3 velocityWithoutY = rigidbodyC.velocity;
        velocityWithoutY.y = 0;
        // Dampening rises as planar speed climbs from 1 to 16; the vertical range runs high to low,
        // so it falls as vertical speed climbs from 2 to 8.
        float dampenFactor = Helpers.PercentInRange(speedPlanar, 1, 16);    // when going fast dampen more
        dampenFactor *= Helpers.PercentInRange(Mathf.Abs(speedVertical), 8, 2);   // when falling dampen less
        dampenFactor += 0.11f; // don't dampen less than this amount
        // At the 0.11 floor, 10 m/s of planar speed brakes at 2.75 m/s².
        rigidbodyC.AddForce(velocityWithoutY * -2.5f * dampenFactor, ForceMode.Acceleration);
        DebugWatch.Add("Dampening Factor", dampenFactor);
        
        
        
        // Add gravity based on how long we are hovering vs flying
        float timeCurve = Helpers.PercentInRange(timeSinceThrust, gravityTimeStart, gravityTimeMax) * gravityStrength;
        // Walking 1 cuts the added gravity to a quarter.
        timeCurve *= (1f - (walking * 0.75f));
        // gravityStrength is negative, so this pulls down, up to 15 m/s² by default.
        rigidbodyC.AddForce(Vector3.up * timeCurve, ForceMode.Acceleration);
		
		
		// debug
		if (Global.instance.debug)
		{
			// show forward
			Debug.DrawRay(transform.position, targetSpot * 2, Color.blue);
			Debug.DrawRay(transform.position, Vector3.up * 2, Color.green);
			
			// show thrust
			Debug.DrawRay(thrustLeft.position, thrustLeft.TransformDirection(Vector3.up) * jetpackForce, Color.red);
			Debug.DrawRay(thrustRight.position, thrustRight.TransformDirection(Vector3.up) * jetpackForce, Color.red);
		}
        
        // Closes the watch group opened at the start of the step.
        DebugWatch.Stop();
	}
	
}
