using UnityEngine;

[RequireComponent(typeof(CharacterController))]
[System.Serializable]
public class FloatingCharacterAnimation : MonoBehaviour {
	public EnemyPath animationPath;
	public int startingIndex = 0;
	public float turnSpeed = 0.025f;
	public float speed = 1.5f;
	
	CharacterController controller;
	
	int targetIndex; // Index of next waypoint that we are going to
	Transform targetNode; // Identifies next waypoint that we are going to
	Transform previousNode; // Identifies the waypoint we just came from
	
	// Get transform
	Transform transformC;
	
	void Start() {
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		transformC = transform;
		
		targetIndex = startingIndex;
	}
	void Update () {
		
		// Requires startingIndex to be valid for animationPath.nodes.
		targetNode = animationPath.nodes[targetIndex];
		
		// Direction is the direction to the node
		Vector3 direction = transformC.forward;
		
		// Find the direction of the next node, and change it by a percent of turn time
		direction = Vector3.Lerp(transformC.forward,targetNode.position - transformC.position,turnSpeed * Time.deltaTime);
			
		// Change Character's Rotation
		transformC.rotation = Quaternion.LookRotation(direction, Vector3.up);
			
		// Make character move forward
		controller.Move(direction * speed * Time.deltaTime);
			
		// Reach radius is about 2.24 units (squared distance under 5), looser than the walker's to
		// suit its slower turning.
		if((new Vector2(transformC.position.x, transformC.position.z) - new Vector2(targetNode.position.x, targetNode.position.z)).sqrMagnitude < 5 ) {
			if(targetIndex+1 < animationPath.nodes.Length) {
				targetIndex++;
			}
			else {
				targetIndex = 0;
			}
		}
	}
}
