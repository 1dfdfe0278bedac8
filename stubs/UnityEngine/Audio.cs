// Stand-in for the game engine (UnityEngine): audio sources and clips that keep their values; nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, rolloffFactor = 1f;
		float startedAt = -1f;	// unscaled time of the last Play, -1 before

		// Playing until the clip's length has passed at this pitch.
		public bool isPlaying
		{
			get { return clip != null && startedAt >= 0f && (Time.realtimeSinceStartup - startedAt) * pitch < clip.length; }
		}

		public void Play() { startedAt = Time.realtimeSinceStartup; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public AudioClip lastOneShot;	// the stand-in's trace for the host: the clip PlayOneShot played last
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }	// seconds
	}
}
