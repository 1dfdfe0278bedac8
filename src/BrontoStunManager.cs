/*
 * Stuns the Bronto after hard head impacts. It listens on the "bronto" channel. _BrontoCollide
 * accepts head hits only when the Bronto is neither stunned nor immune, and a strength above
 * minHit starts a stun. FixedUpdate then counts the stun down, driving bronto.alive and rigidbody
 * drag. When the stun ends it restores both and grants immuneTime seconds of immunity.
 */
using UnityEngine;

[AddComponentMenu("Game Physics/Bronto Stun Manager")] 

public class BrontoStunManager : MonoBehaviour {
	public float minHit = 10;
	public float maxHit = 50;
	public float stunTimeLow = 1;
	public float stunTimeHigh = 4;
	public float dragWhileStunned = .3f;
	
	
	private Bronto bronto;
	private bool stunned = false;
	private float stunnedTimeLeft = 0;
	private float lastHeadStrength = 0;
	private float lastHeadPercent = 0;
	
	public float immuneTime = 3;
	private float immuneUntil = 0;
	
	
	public void Start() {
		Messenger.instance.Listen("bronto", this);
		bronto = (Bronto)GetComponent(typeof(Bronto));
	}
	
	public void FixedUpdate() {
	    DebugWatch.Start("Stun");
		DebugWatch.Add("Last Head Hit", lastHeadStrength);
		DebugWatch.Add("Last Head %", lastHeadPercent);
		DebugWatch.Add("Stun Time Left", stunnedTimeLeft);
		DebugWatch.Add("Stunned", stunned);
		DebugWatch.Stop();
		
		if (stunned) {
			stunnedTimeLeft -= Time.deltaTime;
			
			bronto.alive = Helpers.PercentInRange(stunnedTimeLeft, 1, 0);
			
			// Drag runs from 0.3 times the starting drag at alive 0 up to the full drag at alive
			// 1.
			bronto.rigidbodyManager.SetDrag(Mathf.Lerp(dragWhileStunned, 1f, bronto.alive));
			
			if (stunnedTimeLeft < 0) {
				stunnedTimeLeft = 0;
				stunned = false;
				
				bronto.alive = 1;
				bronto.rigidbodyManager.SetDrag(1);
				
				immuneUntil = Time.time + immuneTime;
			}
		}
	}
	
	public void _BrontoCollide(MessageBrontoCollide msg) {
		if (stunned) return;
		if (msg.area != "head") return;

		if (Time.time < immuneUntil) return;
			
		// These are recorded before the threshold test, so the debug watch also shows weak hits.
		lastHeadPercent = msg.percent;
		lastHeadStrength = msg.strength;
			
		if (msg.strength > minHit) {
			stunned = true;
			// Lerp clamps its factor, so with the default values a stun lasts between 1 and 4
			// seconds.
			stunnedTimeLeft = Mathf.Lerp(stunTimeLow, stunTimeHigh, Helpers.PercentInRange(msg.strength, minHit, maxHit));
			new MessageBrontoStun(stunnedTimeLeft, msg.area, msg.strength);
				
			if (msg.strength > 50) EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(36));
		}
	}
}
