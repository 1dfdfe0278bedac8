/*
 * Holds a strength-and-duration pair. BrontoJointManager collects every BrontoJoint at or under
 * this object in Start and sets currentStrength to 1.
 */
using UnityEngine;

public class DataJointChange {
	public float newStrength;
	public float duration;
	
	public DataJointChange(float newStrength, float duration) {
		this.newStrength = newStrength;
		this.duration = duration;
	}
}

[AddComponentMenu("Game Physics/Bronto Joint Manager")] 

public class BrontoJointManager : MonoBehaviour {
	public BrontoJoint[] joints;
	[HideInInspector]
    public float currentStrength;
	
    public void Start() {
		// GetComponentsInChildren also returns a BrontoJoint on this object itself.
		Component[] componentsInChildren = GetComponentsInChildren(typeof(BrontoJoint));
		joints = new BrontoJoint[componentsInChildren.Length];
		int i = 0;
		foreach (Component component in componentsInChildren) {
			joints[i++] = (BrontoJoint)component;
		}
		
		currentStrength = 1.0f;
	}
}
