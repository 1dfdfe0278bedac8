// Stand-in for the game engine (UnityEngine): the base of every script.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Runs the routine at once up to its first yield; the rest runs in the frames (World.Resume).
		public Coroutine StartCoroutine(IEnumerator routine) { return World.StartRoutine(this, routine); }
	}
}
