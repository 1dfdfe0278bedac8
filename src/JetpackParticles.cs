/*
 * Drives the two jetpack flame emitters and two spark emitters from the jetpack's thrust input
 * every frame. Flame speed, emission and spark output all rise with forceInput. Flame emission
 * fades through Helpers.PercentInRange of the time since the last thrust. The sideways random
 * velocity of the flames follows a sine wave that speeds up with thrust. A dimension change swaps
 * the flame material: blue uses materialRed, and anything else uses materialBlue.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Particles/Jetpack")]
public class JetpackParticles : MonoBehaviour {
	
	public Jetpack jetpack;
	public float maxParticleSpeed;
	public float minParticleSpeed;
	public float maxSparkSpeed;
	public float minSparkSpeed;
	public ParticleEmitter leftJetpackEmitter;
	public ParticleEmitter rightJetpackEmitter;
	public ParticleEmitter leftJetpackSparks;
	public ParticleEmitter rightJetpackSparks;
	
	public Material materialBlue;
	public Material materialRed;
	
	public float test;
	
	public JetpackParticles() {
		this.maxParticleSpeed = -10;
		this.minParticleSpeed = -2;
		this.maxSparkSpeed = -4;
		this.minSparkSpeed = 0;
	}
	
	public void Start() {
		Messenger.instance.Listen("dimension", this.gameObject);
	}
	
	public void _DimensionChange(MessageDimensionChange msg) {
		if(msg.newDimension == Dimensions.blue) {
			leftJetpackEmitter.renderer.material = materialRed;
			rightJetpackEmitter.renderer.material = materialRed;
		}
		else {
			leftJetpackEmitter.renderer.material = materialBlue;
			rightJetpackEmitter.renderer.material = materialBlue;
		}
	}
	
	public void Update() {
		// Mathf.Lerp clamps t, so forceInput 0.1 or less gives -2 and 1.2 or more gives -10. For
		// example, 0.65 gives t 0.5 and -6.
		float speed = Mathf.Lerp(minParticleSpeed, maxParticleSpeed, (jetpack.forceInput - 0.1f) / 1.1f);
		
		// localVelocity is a struct copy, so only y is changed and the result is assigned back.
		Vector3 velocity = rightJetpackEmitter.localVelocity;
		velocity.y = speed;
		rightJetpackEmitter.localVelocity = velocity;
		velocity = leftJetpackEmitter.localVelocity;
		velocity.y = speed;
		leftJetpackEmitter.localVelocity = velocity;
		
		float emission;
		// forceInput 0.5 gives 32.5 before the fade. maxEmission is then 10% higher, at 35.75.
		emission = Mathf.Lerp(5, 60, jetpack.forceInput);
		emission *= 1 - Helpers.PercentInRange(jetpack.timeSinceThrust, 2, 4);
		leftJetpackEmitter.minEmission = emission;
		leftJetpackEmitter.maxEmission = emission + emission * 0.1f;
		rightJetpackEmitter.minEmission = emission;
		rightJetpackEmitter.maxEmission = emission + emission * 0.1f;
		
		float speedSpark = Mathf.Lerp(minSparkSpeed, maxSparkSpeed, jetpack.forceInput);
		
		velocity = rightJetpackSparks.localVelocity;
		velocity.y = speedSpark;
		rightJetpackSparks.localVelocity = velocity;
		velocity = leftJetpackSparks.localVelocity;
		velocity.y = speedSpark;
		leftJetpackSparks.localVelocity = velocity;
		
		emission = jetpack.forceInput * 20;
		// Multiplying by jetpack.bronto.alive scales spark output by that value.
		emission *= jetpack.bronto.alive;
		leftJetpackSparks.minEmission = leftJetpackSparks.maxEmission = emission;
		rightJetpackSparks.minEmission = rightJetpackSparks.maxEmission = emission;
		
		// The result ranges from 0 to 2, and its angular frequency goes from 1 to 3 as forceInput
		// goes from 0 to 1.
		float sinWave = Mathf.Sin(Time.timeSinceLevelLoad * (1 + jetpack.forceInput * 2)) + 1f;
		test = sinWave;
		Vector3 rndVelocity = rightJetpackEmitter.rndVelocity;
		rndVelocity.z = sinWave;
		rightJetpackEmitter.rndVelocity = rndVelocity;
		rndVelocity = leftJetpackEmitter.rndVelocity;
		rndVelocity.z = sinWave;
		leftJetpackEmitter.rndVelocity = rndVelocity;
		
		rndVelocity = rightJetpackEmitter.rndVelocity;
		rndVelocity.x = sinWave;
		rightJetpackEmitter.rndVelocity = rndVelocity;
		rndVelocity = leftJetpackEmitter.rndVelocity;
		rndVelocity.x = sinWave;
		leftJetpackEmitter.rndVelocity = rndVelocity;
		
		
	}
}
