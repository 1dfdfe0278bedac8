/*
 * Drives a ConfigurableJoint to follow another transform's local rotation. Awake stores the rest
 * rotation, and each physics step sets targetRotation to the inverse of the target's local
 * rotation times that rest rotation.
 */
using UnityEngine;


[AddComponentMenu("Game Physics/MimicPiece (Internal)")]
[System.Serializable]
public class MimicPiece : MonoBehaviour
{
	public Transform target;

	private Quaternion initialRotation;
	private Transform transformC;
	private ConfigurableJoint jointC;
	
	
	public void Awake()
	{
		transformC = transform;
		initialRotation = transformC.localRotation;
        
		jointC = (ConfigurableJoint)GetComponent(typeof(ConfigurableJoint));
	}
	
	public void FixedUpdate()
	{
		if (!target)
			return;
		
        jointC.targetRotation = Quaternion.Inverse(target.localRotation) * initialRotation;
	}
	
}
