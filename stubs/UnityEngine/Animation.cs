// Stand-in for the game engine (UnityEngine): animation states that keep their values; nothing is animated.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		AnimationState[] states = new AnimationState[0];

		// A state is made the first time its clip is named.
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name) return s;
				System.Array.Resize(ref states, states.Length + 1);
				return states[states.Length - 1] = new AnimationState { name = name };
			}
		}

		// Playing a clip stops the others of its layer.
		public void Play(string name)
		{
			AnimationState state = this[name];
			foreach (AnimationState s in states)
				if (s.layer == state.layer) s.enabled = false;
			state.enabled = true;
			state.weight = 1f;
		}

		// The fade is instant.
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }

		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in states)
				if (s.name == name) return s.enabled;
			return false;
		}
	}

	public class AnimationState
	{
		public string name;
		public float weight;
		public float speed = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public int layer;
		public AnimationBlendMode blendMode;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
}
