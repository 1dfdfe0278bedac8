/*
 * Keeps one persistent music player that downloads songs from downloadPath and plays them in
 * random order. Start runs two coroutines at the same time. One fetches the files one after
 * another into downloadedClips, and the other keeps picking a clip. Because both run at once,
 * songs join the pool as their downloads finish, and slots whose download failed stay null and are
 * skipped. playedSongs stores the indexes that have already played, so no song repeats until every
 * available song has played.
 */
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
		// The array has to exist before either coroutine starts, because PickRandomSong reads its
		// length on the first frame.
		downloadedClips = new AudioClip[downloadPath.Length];
	
		StartCoroutine(DownloadAll());
		StartCoroutine(PlaySongs());
	}

	// Download all the sounds
	public IEnumerator DownloadAll () {
		for(int i = 0; i < downloadPath.Length; i++){
			string dPath = downloadPath[i];
			WWW download = new WWW (dPath);
			yield return download;
			
			// A failed download leaves this slot null, and PickRandomSong treats a null slot as
			// unavailable.
			downloadedClips[i] = download.oggVorbis;
			if(downloadedClips[i] == null) {
				Debug.Log("Failed audio download " + dPath);
			}
		} 
	}
	
	// Pick a random song we downloaded successfully and hasn't played yet
	public AudioClip  PickRandomSong (){
		var possibleSongs = new UnityScript.Lang.Array();
		for(int i = 0; i < downloadedClips.Length; i++) {
			if(downloadedClips[i] != null) possibleSongs.Add(i);
		}

		if(possibleSongs.length == 0) return null;
	
		// Removed all played ones from the pool of possible
		if(possibleSongs.length == playedSongs.length) playedSongs.Clear();
		for(int j = 0; j < playedSongs.length; j++) {
			possibleSongs.Remove(playedSongs[j]);
		}
		
		// If available play
		if(possibleSongs.length > 0){
			// The array holds objects, so the stored index has to be cast back to int.
			int songIndex = (int) possibleSongs[Random.Range(0,possibleSongs.length)];
			playedSongs.Add(songIndex);
			return downloadedClips[songIndex];
		}
		return null;
	}

	public IEnumerator  PlaySongs (){
		while(true){
			AudioClip musicClip = PickRandomSong();
			if(musicClip != null){
				GetComponent<AudioSource>().clip = musicClip;
				GetComponent<AudioSource>().Play();
				yield return new WaitForSeconds( musicClip.length );
			}
			// When no clip is ready, the loop checks again on the next frame, which keeps it
			// waiting until downloads arrive.
			yield return null;
		}
	}
}
