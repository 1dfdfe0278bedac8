/*
 * Holds groups of sound clips and plays a random clip from a group when game messages arrive. On
 * Start it either turns itself off and destroys the clip assets, when the global mute setting is
 * on, or subscribes to the bronto, mission and dimension messages. Setting the rolloff factor to 0
 * keeps the volume from fading with distance from the listener. Collision sounds share stompGate,
 * so a stomp or scrape blocks any further collision sound for stompDelay seconds. The other
 * handlers play one clip each time and have no gate.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Global/Sound")]
public class GlobalSound : MonoBehaviour {

	public AudioClip[] brontoStomp;	
	public AudioClip[] brontoScrape;	
	public AudioClip[] brontoHappy;	
	public AudioClip[] brontoSad;	
	public AudioClip[] ammonite;
	public AudioClip[] trilobite;
	public AudioClip[] collect;	

	public AudioClip[] missionRequest;
	public AudioClip[] missionStart;
	public AudioClip[] missionWin;
	public AudioClip[] missionEnd;

	// Testing stomping
	private bool stompGate = false;
	/// <summary>
	/// The stompDelay value is in seconds; it sets how long stompGate stays closed after a
	/// collision sound plays.
	/// </summary>
	public float stompDelay;
  
  	private bool gameStarted = false;
  	private float endTime = 0;


	private AudioSource audioC;
	public static GlobalSound instance;
	
	public void Awake(){
		if(instance != null){
			Destroy(gameObject);
		} else {
			instance = this;
		}
	}

	public void Start(){
  		audioC = GetComponent<AudioSource>();
		audioC.rolloffFactor = 0;

		if (Global.instance.muteSound) {
			this.enabled = false;
			DeleteSounds(brontoStomp);
			DeleteSounds(brontoScrape);
			DeleteSounds(brontoHappy);
			DeleteSounds(brontoSad);
			DeleteSounds(ammonite);
			DeleteSounds(trilobite);
			DeleteSounds(collect);
			DeleteSounds(missionStart);
			DeleteSounds(missionWin);
			DeleteSounds(missionEnd);
		} else {
			Messenger.instance.Listen("bronto", this);
			Messenger.instance.Listen("mission", this);
			Messenger.instance.Listen("dimension", this);
		}
	}
	
	public void DeleteSounds(AudioClip[] list){
		// Skipping this in the editor matters because DestroyImmediate with asset destruction
		// allowed would delete the project's clip files.
		if(Application.isEditor) return;
		foreach(AudioClip clip in list){
			DestroyImmediate(clip, true);
		}
	}

	public IEnumerator _BrontoCollide(MessageBrontoCollide message){

		// Running as a coroutine lets the gate stay closed across frames; any collision message
		// that arrives during the wait is dropped, not queued.
		if (!stompGate) {
			if (message.area == "feet") {
				audioC.PlayOneShot (brontoStomp [Random.Range (0, brontoStomp.Length)]);
				stompGate = true;
				yield return new WaitForSeconds(stompDelay);
				stompGate = false;
			}
			if (message.area == "head") {
				audioC.PlayOneShot (brontoScrape [Random.Range (0, brontoScrape.Length)]);
				stompGate = true;
				yield return new WaitForSeconds(stompDelay);
				stompGate = false;
			}
		}
	}
	
	public void _MissionStart(MessageMissionStart message){
		// Random.Range with int arguments excludes the upper bound, so the index covers the whole
		// array.
		audioC.PlayOneShot(missionStart[Random.Range(0, missionStart.Length)]);
	}
	
	public void _MissionRequestStart(MessageMissionRequestStart message){
		audioC.PlayOneShot(missionRequest[Random.Range(0, missionRequest.Length)]);
	}
	
	public void _MissionEnd(MessageMissionEnd message){
		audioC.PlayOneShot(missionEnd[Random.Range(0, missionEnd.Length)]);
	}
}
