/*
 * Emits a particle burst on every dimension message registered for in Start.
 */
using UnityEngine;

[System.Serializable]
public class RadarParticles : MonoBehaviour {
	
	private ParticleEmitter emitter;
	
	public void Start() {
		emitter = ( ParticleEmitter ) this.GetComponent( typeof(ParticleEmitter) );
		Messenger.instance.Listen("dimension", this);
	}
	
	public void _DimensionChange() {
		emitter.Emit();
	}

}
