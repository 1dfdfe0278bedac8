/*
 * Sets the jet sound's pitch from the Jetpack throttle, clamped to minPitch at throttle 0.1 or
 * below. Volume fades as time without thrust grows and is muted when alive is 0.
 */
using UnityEngine;

[System.Serializable]
public class JetpackAudio : MonoBehaviour
{
	public Jetpack jetpack; // attach jetpack here
	public float minPitch, maxPitch;
	
	private AudioSource audioC;
	
	
	public void Start()
	{
		// get references
		jetpack = (Jetpack)GetComponent(typeof(Jetpack));
		audioC = audio;
	}
	
	public void Update()
	{
		// change pitch
        float pitch = Mathf.Lerp(minPitch, maxPitch, (jetpack.forceInput - 0.1f) / 1.1f);
		audioC.pitch = pitch;
		
		// volume
        audio.volume = jetpack.bronto.alive * (1f - Helpers.PercentInRange(jetpack.timeSinceThrust, 2f, 10f));
	}
}
