/*
 * Loops a shooting star forever: Wait pauses lengthOfWait seconds, then ShootStar sweeps the
 * object's forward direction and emits particles for lengthOfLife seconds, then starts Wait again.
 * With the defaults, a star appears about every 8 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShootingStar : MonoBehaviour {
	public float lengthOfLife;
	public float lengthOfWait;
	
	private Component[] renderers;
	private Component[] emitters;
	private Transform transformC;
	
	public ShootingStar() {
		this.lengthOfLife = 3;
		this.lengthOfWait = 5;
	}
	
	public void Start() {
		renderers = this.GetComponentsInChildren( typeof(Renderer) );
		emitters = this.GetComponentsInChildren( typeof(ParticleEmitter) );
		transformC = this.transform;
		StartCoroutine( Wait() );
	}
	
	public IEnumerator ShootStar () {
		foreach(Component r in renderers) {
			((Renderer)r).enabled = false;
		}
		
		// The start direction points mostly upward with a small horizontal tilt, and the end
		// direction lies flat in the horizontal plane.
		var startDirection = new Vector3(Random.Range(-0.3f, 0.3f), 1f, Random.Range(-0.3f, 0.3f));
		var endDirection = new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
		
		transformC.forward = startDirection;
		
		foreach(Component r in renderers) {
			((Renderer)r).enabled = true;
		}
		foreach(Component emitter in emitters) {
			((ParticleEmitter)emitter).emit = true;
		}
		
		var startTime = Time.time;
		while(startTime + lengthOfLife > Time.time) {
			// t runs from 0 toward 1 over lengthOfLife. Halfway through, the star is midway along
			// the arc between the two directions.
			transformC.forward = Vector3.Slerp(startDirection, endDirection, (Time.time - startTime) / lengthOfLife);
			yield return null;
		}
		// Emission stops, but the renderers stay enabled until the next ShootStar hides them.
		foreach(Component emitter in emitters) {
			((ParticleEmitter)emitter).emit = false;
		}
		
		StartCoroutine( Wait() );
		yield break;
	}
	
	public IEnumerator Wait() {
		yield return new WaitForSeconds(lengthOfWait);
		StartCoroutine( ShootStar() );
		yield break;
	}
}
