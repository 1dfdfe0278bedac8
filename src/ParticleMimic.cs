using UnityEngine;

// Make sure we have a particleEmitter
[System.Serializable]
[RequireComponent(typeof(ParticleEmitter))]
[AddComponentMenu("Particles/Mimic Emitter")]
public class ParticleMimic : MonoBehaviour
{
	/// <summary>
	/// Must be assigned; Update copies its particles every frame and has no null check.
	/// </summary>
	public ParticleEmitter target;
	
	// C: Particle Emitter
	private ParticleEmitter particleEmitterC;
	
	// Happens before everything to make sure nothing is requring it before it's been set
	public void Awake()
	{
		// C: Particles
		particleEmitterC = particleEmitter;
	}
	
	// Update
	public void Update()
	{
		// Mimic
		particleEmitterC.particles = target.particles;	
	}
}
