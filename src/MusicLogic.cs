/*
 * Fades the attached AudioSource toward a target: maxVolume in the red dimension, silence in any
 * other. Volume moves linearly, so with fadeUpTime 3 a rise from 0 to 1 takes three seconds.
 */
using UnityEngine;

[AddComponentMenu("Managers/Music Logic")]
public class MusicLogic : MonoBehaviour {
	public float fadeUpTime = 3f;
	public float fadeDownTime = 1f;
	public float maxVolume = 1f;
	
	private AudioSource audioC;
	

	private float targetVolume = 1f;
	
	public void Start() {
		audioC = audio;
		Messenger.instance.Listen("dimension", this);
		targetVolume = maxVolume;
	}
	
	/// <summary>
	/// After a level load it listens on the dimension channel again and resets the target to full
	/// volume, half a second later.
	/// </summary>
	public System.Collections.IEnumerator OnLevelWasLoaded(int level) {
		yield return new WaitForSeconds(0.5f);
		Messenger.instance.Listen("dimension", this);
		targetVolume = maxVolume;
	}
	
	public void Update() {
		if(targetVolume > audioC.volume) {
			audioC.volume = Mathf.Clamp(audioC.volume + Time.deltaTime / fadeUpTime, 0, targetVolume);
		} else if(targetVolume < audioC.volume) {
			audioC.volume = Mathf.Clamp(audioC.volume - Time.deltaTime / fadeDownTime, targetVolume, maxVolume);
		}
	}
	
	public void _DimensionChange(MessageDimensionChange msg) {
		if(msg.newDimension == Dimensions.red)
			targetVolume = maxVolume;
		else
			targetVolume = 0f;
	}
}
