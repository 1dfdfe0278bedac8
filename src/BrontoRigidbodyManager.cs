/*
 * Treats the creature's rigidbodies as one body. Start attaches a relay to each child rigidbody so
 * that collisions route back here. Entries add impact speed to the head or feet totals; stays
 * raise this step's colliding and landed flags. FixedUpdate reports the totals, computes the
 * mass-weighted velocity and clears the flags, and Update folds the flags into the landed state
 * and timers.
 */
using UnityEngine;

[AddComponentMenu("Game Physics/Bronto Rigidbody Manager")] 

public class BrontoRigidbodyManager : MonoBehaviour {
	public BrontoRigidbody[] rigidbodies;
	public Vector3 velocity;
	
	public bool 	isColliding = false;
	private bool 	nowColliding = false;
	
	public bool 	isLanded = false;
	private bool 	nowLanded = false;
	
	public float 	timeLanded = 0;
	public float 	timeAirborne = 0;
	private	float 	timeTakeoff = 0;
	
	private int 	frameWindow = 7; //An event (like a collision) happens if it happens within FrameWindow consecutive frames
	
	//Frame tracker variables
	private	int 	framesHead = 0;
	private	int 	framesFeet = 0;
	private	float	strengthHead = 0;
	private	float	strengthFeet = 0;
	private int 	debugFrame = 0;

	public void Start() {
		Component[] componentsInChildren = GetComponentsInChildren(typeof(Rigidbody));
		rigidbodies = new BrontoRigidbody[componentsInChildren.Length];
		int i = 0;
		foreach (Component comp in componentsInChildren) {
			// AddComponent runs the new component's Awake immediately, so its rigidbody and drag
			// are cached before manager is set.
			BrontoRigidbody brb = (BrontoRigidbody)comp.gameObject.AddComponent(typeof(BrontoRigidbody));
			brb.manager = this;
	        rigidbodies[i++] = brb;
		}
	}
	
	public void BrontoOnCollisionEnter(Collision collision, BrontoRigidbody brontoRigidbody) {
		if (collision.collider.tag == "Ignore Bronto Stun") return;
		
		// The feet total counts only Land-layer hits; the head total counts hits on any layer.
		if (collision.collider.gameObject.layer == Layers.Land && GameLevel.instance.bronto.IsFootCollider(brontoRigidbody.colliderC)) {
			strengthFeet += collision.relativeVelocity.magnitude;
			if (framesFeet == 0) framesFeet = 1;
        }
        
        if (GameLevel.instance.bronto.IsHeadCollider(brontoRigidbody.colliderC)) {
        	strengthHead += collision.relativeVelocity.magnitude;
        	if (framesHead == 0) framesHead = 1;
        }
    }
    
	public void BrontoOnCollisionStay(Collision collision, BrontoRigidbody brontoRigidbody) {
        nowColliding = true;
        if (collision.gameObject.layer == Layers.Land) {
        	nowLanded = true;
        }
    }
    
    public void FixedUpdate() {
	    FrameChecker();
	    VelocityAverage();
	            
        // Unity runs collision callbacks after FixedUpdate, so clearing the flags here lets the
        // next physics step's OnCollisionStay set them afresh before Update reads them.
        nowColliding = false;
        nowLanded = false;
		}
		
	public void Update() {
		LandedChecker();
	}
	    
    private void LandedChecker() {
        if (isLanded) {
	        timeLanded += Time.deltaTime;
	        // -1 marks the timer for whichever state the body is not in.
	        timeAirborne = -1;
		}
		else {
			timeLanded = -1;
			timeAirborne += Time.deltaTime;
		}
			
        if (nowLanded) timeTakeoff = 0f;
        else timeTakeoff += Time.deltaTime;
		
		if (isLanded && !nowLanded) {
			// Contact lost for under 0.15 s still counts as landed, so brief bounces do not
			// register as a takeoff.
			if (timeTakeoff < .15f) nowLanded = true;
			else {
				// A real takeoff after more than 3 s on land resets the jetpack's timeSinceThrust.
				if (timeLanded > 3) Jetpack.instance.timeSinceThrust = 0;
				timeAirborne = 0;
			}
		}
		if (nowLanded && !isLanded) timeLanded = 0;
		   
		isColliding = nowColliding;
		isLanded = nowLanded;
		
		DebugWatch.Start("Bronto Rigidbody Manager");
		DebugWatch.Add("Time Landed", timeLanded);
		DebugWatch.Add("Time Airborne", timeAirborne);
		DebugWatch.Add("Colliding", isColliding);
		DebugWatch.Add("Landed", isLanded);
		DebugWatch.Stop();
    }
    
    private void FrameChecker() {
	    // Example: a head hit sets framesHead to 1 and each step adds one, so the summed strength
	    // is reported on the seventh FixedUpdate after the first hit, and then both values reset.
	    if (framesHead >= frameWindow) {
		    new MessageBrontoCollide(strengthHead, "head");
		    framesHead = 0;
		    strengthHead = 0;
		}
	    
	    if (framesFeet >= frameWindow) {
		    new MessageBrontoCollide(strengthFeet, "feet");
		    framesFeet = 0;
		    strengthFeet = 0;
		}
		
		if (framesHead > 0) framesHead++;
		if (framesFeet > 0) framesFeet++;
		debugFrame++;
    }
    
    private void VelocityAverage() {
    	float totalMass = 0;
    	Vector3 totalMomentum = Vector3.zero;
		foreach (BrontoRigidbody brb in rigidbodies) {
			totalMass += brb.rigidbodyC.mass;
			totalMomentum += brb.rigidbodyC.velocity * brb.rigidbodyC.mass;
		}
		// Total momentum divided by total mass: 2 kg at 3 m/s plus 1 kg at rest gives 2 m/s.
		velocity = totalMomentum / totalMass;
		if (Global.instance.debug) Debug.DrawRay(this.transform.position, velocity, Color.yellow);
    }
    
    public void SetDrag(float percent) {
	    foreach (BrontoRigidbody brb in rigidbodies) {
			brb.SetDrag(percent);
		}
    }
}
