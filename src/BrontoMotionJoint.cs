/*
 * Pairs a joint with a strength that BrontoMotionManager overwrites every step.
 */
using UnityEngine;

[System.Serializable]
public class BrontoMotionJoint {
	public BrontoJoint joint;
	public float strength;
}
