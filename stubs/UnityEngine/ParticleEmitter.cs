// Stand-in for the game engine (UnityEngine): a particle emitter that keeps its particles and settings; nothing moves them.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission, maxEmission;
		public Vector3 localVelocity, rndVelocity;
		Particle[] live = new Particle[0];

		// A copy: changes apply once written back.
		public Particle[] particles
		{
			get { return (Particle[])live.Clone(); }
			set { live = (Particle[])value.Clone(); }
		}

		public void Emit() { Emit((int)System.Math.Round(Random.Range(minEmission, maxEmission))); }

		// New particles start at the emitter.
		public void Emit(int count)
		{
			int old = live.Length;
			System.Array.Resize(ref live, old + count);
			for (int i = old; i < live.Length; i++) live[i].position = transform.position;
		}

		public void ClearParticles() { live = new Particle[0]; }
	}

	public struct Particle
	{
		public Vector3 position;
	}
}
