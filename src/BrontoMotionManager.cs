/*
 * Turns motion weights into joint drive strengths and animation blend weights. Each physics step,
 * every jointStrength entry becomes the average over all motions of the motion's strength times
 * that motion's weight for the same joint index. The result is clamped to 0 to 1 and scaled by
 * bronto.alive before SetStrength is called.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("Game Physics/Bronto Motion Manager")]

public class BrontoMotionManager : MonoBehaviour {
	public BrontoMotionJoint[] jointStrength;
	public BrontoMotion[] motions;
	public Animation	animationC;
	
	private Bronto							bronto;
	
	public void FixedUpdate() {
		int i = 0;
		foreach (BrontoMotionJoint ji in jointStrength) {
			ji.strength = 0;
			int motionCount = 0;
			for (uint k = 0; k < motions.Length; ++k) {
          		// Every motion's motionJoints must line up by index with jointStrength. Example:
          		// four motions contributing 0.6, 0.4, 0 and 0 give the joint 0.25.
          		ji.strength = ji.strength + motions[k].strength * motions[k].motionJoints[i].strength;
          		motionCount++;
          	}
          	ji.strength = Mathf.Clamp01(ji.strength / motionCount);
          	ji.joint.SetStrength(bronto.alive * ji.strength);
          	i++;
		}
		
		// animationC stays null until Start has waited one frame, so the animation weights are
		// skipped until then.
		if (animationC) {
			animationC["swimming"].weight = motions[0].strength;
			animationC["landing"].weight = motions[1].strength;
			animationC["walk"].weight = motions[3].strength;
			
			animationC["swimming"].speed = Helpers.PercentInRange(bronto.jetpack.speedPlanar, 5, 30) + .5f;
		}
	}
	
	public IEnumerator Start() {
		bronto = (Bronto)GetComponent(typeof(Bronto));
		
		yield return null;	//Need to do this since the GameLevel is created in Start, and therefor isn't created when the Bronto is
		
		animationC = GameLevel.instance.brontoAnimator.animation;		
		animationC["swimming"].enabled = true;
		animationC["landing"].enabled = true;		
		animationC["walk"].enabled = true;		
	}
}
