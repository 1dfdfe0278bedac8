// Stand-in for the game engine (UnityEngine): audio sources and clips that keep their values; nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, rolloffFactor = 1f;

		public void Play() { }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public AudioClip lastOneShot;	// the stand-in's trace for the host: the clip PlayOneShot played last
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }	// seconds
	}
}
