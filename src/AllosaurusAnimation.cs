using UnityEngine;

// Animal should aim for the next waypoint, when it is close we aim for the next

[RequireComponent(typeof(CharacterController))]
[System.Serializable]
public class AllosaurusAnimation : MonoBehaviour {
	public EnemyPath allosaurusPath;
	public int startingIndex = 0;
	public float turnSpeed = 0.1f;
	
	CharacterController controller;
	
	int targetIndex; // Index of next waypoint that we are going to
	Transform targetNode; // Identifies next waypoint that we are going to
	Transform previousNode; // Identifies the waypoint we just came from
	
	// Timer for walk
	public float minWalkTime = 3;
	public float maxWalkTime = 12;
	
	// Timer for idle
	public float minIdleTime = 3;
	public float maxIdleTime = 12;
	
	// Timer for roar
	public float minRoarDelay = 8;
	public float maxRoarDelay = 28;

	// Animation
	Animation animationC;
	float animationTimer;
	float roarTimer;
	
	// Get transform
	Transform transformC;
	
	//scaling
	float scaleFactor;
	
	void Start() {
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		transformC = transform;
		
		// Movement speed scales with the x scale, so larger creatures cover ground faster.
		scaleFactor = this.transform.localScale.x;
		
		// Animation Creation
		animationC = GetComponent(typeof(Animation)) as Animation;
		animationC["walk"].wrapMode = WrapMode.Loop;
		animationC["idle"].wrapMode = WrapMode.Loop;
		animationC["roar"].wrapMode = WrapMode.Once;
		// The roar plays on its own high layer as an additive blend, so it overlays walk or idle
		// instead of replacing them.
		animationC["roar"].layer = 10;
		animationC["roar"].blendMode = AnimationBlendMode.Additive;
		
		targetIndex = startingIndex;
		animationTimer = Random.Range(minWalkTime, maxWalkTime);
		roarTimer = Random.Range(minRoarDelay, maxRoarDelay);
	}
	void Update () {
	
		// Walking
		if(animation.IsPlaying("walk") ) {
			// Requires startingIndex to be a valid index into allosaurusPath.nodes; an empty path
			// throws here.
			targetNode = allosaurusPath.nodes[targetIndex];
			
		    // Direction is the direction to the node
			Vector3 direction = transformC.forward;
			
			// Find the direction of the next node, and change it by a percent of turn time
			direction = Vector3.Lerp(transformC.forward,targetNode.position - transformC.position,turnSpeed * Time.deltaTime);
			
			// Remove the vertical element
			direction.y = 0;
			
			// Change Character's Rotation
			transformC.rotation = Quaternion.LookRotation(direction, Vector3.up);
			
			// Make character move forward
			controller.SimpleMove(direction * 2.5f * scaleFactor);
			
			// Waypoint counts as reached within 1 unit on the ground plane (squared distance under
			// 1), so node heights never block progress; after the last node the path wraps to
			// index 0.
			if((new Vector2(transformC.position.x, transformC.position.z) - new Vector2(targetNode.position.x, targetNode.position.z)).sqrMagnitude < 1 ) {
				if(targetIndex+1 < allosaurusPath.nodes.Length) {
					targetIndex++;
				}
				else {
					targetIndex = 0;
				}
			}
			
			// The walk timer only switches to idle while walking; otherwise the same timer counts
			// the idle period before walking resumes.
			if(animationTimer < 0.0001f)
			{	
				animation.CrossFade("idle", 1.0f);
				animationTimer = Random.Range(minIdleTime, maxIdleTime);
			}
		}
		else if(animationTimer < 0.0001f) // not walking, after delay we start walking again
		{
			animation.CrossFade("walk", 1.0f);
			animationTimer = Random.Range(minWalkTime, maxWalkTime);
		}
		
		// Tick timers
		animationTimer -= Time.deltaTime;
		
		// Roaring runs on its own timer, independent of whether the creature is walking or idling.
		if(roarTimer < 0.0001f)
		{
			animation.CrossFade("roar", 0.5f);
			roarTimer = Random.Range(minRoarDelay, maxRoarDelay);
		}
		roarTimer -= Time.deltaTime;
	}
}
