/*
 * Keeps a cloud of dust particles around the bronto's rigidbody. When a bronto spawns, the emitter
 * is parented to it and emits spawnCount particles. After that, Update turns the emitter to face
 * the direction of travel and moves each particle that strays beyond rezDistance back onto a
 * half-sphere ahead. Dimension messages swap the layer and material: blue uses Death, and anything
 * else uses Dream.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Particles/Dust")]
public class DustParticles : MonoBehaviour {
	
	public int spawnCount;
	public float rezDistance;
	private float sqrRezDistance;
	public Rigidbody targetRigidbody;
	
	public Material materialDream;
	public Material materialDeath;
	
	private Transform transformC;
	private ParticleEmitter particleEmitterC;
	private ParticleRenderer particleRendererC;
	private Jetpack jetpackC;
	
	public DustParticles() {
		this.spawnCount = 250;
		this.rezDistance = 25;
	}
	
	public void Start() {
		Messenger.instance.Listen("bronto", this);
		Messenger.instance.Listen("dimension", this);
		// Comparing squared lengths avoids a square root for each particle. For example,
		// rezDistance 25 gives 625.
		this.sqrRezDistance = rezDistance*rezDistance;
		
		transformC = this.transform;
		particleEmitterC = particleEmitter;
		particleRendererC = (ParticleRenderer)renderer;
	}
	
	public void _DimensionChange(MessageDimensionChange msg) {
		if(msg.newDimension == Dimensions.blue) {
			gameObject.layer = Layers.CameraDeath;
			renderer.material = materialDeath;
		}
		else {
			gameObject.layer = Layers.CameraDream;
			renderer.material = materialDream;
		}
	}
	
	public void _BrontoSpawn(MessageBrontoSpawn msg) {
		this.transform.parent = msg.bronto.transform;
		this.transform.localPosition = Vector3.zero;
		this.transform.localRotation = Quaternion.identity;
		targetRigidbody = msg.bronto.rigidbody;
		this.particleEmitter.Emit( spawnCount );
	}
	
	public void Update() {
		// Nothing runs until _BrontoSpawn has supplied a rigidbody.
		if(!targetRigidbody) return;
		
		Vector3 pos = transformC.position;
		Vector3 direction;
		// After LookAt, local +z points along the velocity, so the particles placed below land
		// ahead of the motion.
		transformC.LookAt( pos + targetRigidbody.velocity );
		Particle[] particles = particleEmitterC.particles;
		for( int i=0; i < particles.Length; i++) {
			if(( particles[i].position - pos ).sqrMagnitude > sqrRezDistance) {
				direction = Random.onUnitSphere;
				// Flipping negative z puts the respawn point on the forward half of the sphere, at
				// exactly rezDistance from the emitter.
				if(direction.z < 0) direction.z *= -1;
				particles[i].position = transformC.TransformPoint( direction * rezDistance );
			}
		}
		// The particles array is a copy, so the edits take effect only when it is written back.
		particleEmitterC.particles = particles;
	}
	
}
