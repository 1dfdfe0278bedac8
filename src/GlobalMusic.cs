using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Global/Music")]
[RequireComponent (typeof(AudioSource))]
public class GlobalMusic : MonoBehaviour {
	// Download helper
	public string[] downloadPath;
	private AudioClip[] downloadedClips;
	
	// Played songs
	private UnityScript.Lang.Array playedSongs = new UnityScript.Lang.Array();
	
	// Global global music
	public static GlobalMusic instance;
	public void Awake(){
		if(instance != null){
			Destroy(gameObject);
		} else {
		    instance = this;
		    transform.parent = null;
		    DontDestroyOnLoad(gameObject);
		}		
	}
	
	public void Start () {
		var self = this;
		downloadedClips = new AudioClip[downloadPath.Length];
	
		// Playback starts at once; it retries every frame until the first download succeeds.
		StartCoroutine(self.DownloadAll());
		StartCoroutine(self.PlaySongs());
	}

	// Download all the sounds
	public IEnumerator DownloadAll () {
		var self = this;
		for(int i = 0; i < self.downloadPath.Length; i++){
			string dPath = self.downloadPath[i];
			WWW sew = new WWW (dPath);
			yield return sew;
			
			// A failed download leaves a null slot, which the picker skips.
			self.downloadedClips[i] = sew.oggVorbis;
			if(self.downloadedClips[i] == null) {
				Debug.Log("Failed audio download " + dPath);
			}
		} 
	}
	
	// Pick a random song we downloaded successfully and hasn't played yet
	public AudioClip  PickRandomSong (){
		var self = this;
		var possibleSongs = new UnityScript.Lang.Array();
		for(int i = 0; i < self.downloadedClips.Length; i++) {
			if(self.downloadedClips[i] != null) possibleSongs.Add(i);
		}

		if(possibleSongs.length == 0) return null;
	
		// Removed all played ones from the pool of possible
		if(possibleSongs.length == self.playedSongs.length) self.playedSongs.Clear();
		for(int j = 0; j < self.playedSongs.length; j++) {
			possibleSongs.Remove(self.playedSongs[j]);
		}
		
		// If available play
		if(possibleSongs.length > 0){
			// Range with int arguments excludes the max, so this is always a valid index.
			int songIndex = (int) possibleSongs[Random.Range(0,possibleSongs.length)];
			self.playedSongs.Add(songIndex);
			return (self.downloadedClips[songIndex] as AudioClip);
		}
		return null;
	}

	public IEnumerator  PlaySongs (){
		var self = this;
		while(true){
			AudioClip musicClip = self.PickRandomSong();
			if(musicClip != null){
				self.GetComponent<AudioSource>().clip = musicClip;
				self.GetComponent<AudioSource>().Play();
				// Waits for the whole clip before picking the next one.
				yield return new WaitForSeconds( musicClip.length );
			}
			yield return null;
		}
	}
}
