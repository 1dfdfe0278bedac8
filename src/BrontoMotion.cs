/*
 * Serializable motion record: animation name, blend strength and per-joint weights.
 */
using UnityEngine;

[System.Serializable]
public class BrontoMotion {
	public string animation;
	public float strength = 1;
	public BrontoMotionJoint[] motionJoints;
}
