// Stand-in for the game engine (UnityEngine): what a coroutine can yield.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Yielded: waits until that routine has finished. Anything else yielded (null, a WWW, which is
	// done at once) waits a frame.
	public sealed class Coroutine
	{
		internal readonly Routine routine;
		internal Coroutine(Routine r) { routine = r; }
	}

	// Yielded: waits that much scaled game time.
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// One running coroutine and what it waits for.
	internal sealed class Routine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal object waitOn;
		internal int resumeFrame;
		internal double resumeTime;
		internal bool done;
		internal List<Routine> waiters = new List<Routine>();
	}
}
