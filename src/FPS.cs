using UnityEngine;

/// <summary>
/// Frames per second of the frames counted so far; the count starts again each updateInterval
/// of real time.
/// </summary>
[AddComponentMenu("Managers/FPS")]
public class FPS : MonoBehaviour {
	public float updateInterval = 0.5f;
	
	[HideInInspector]
	public float fps = 0;
	
	private int frames = 0;
	private float intervalStart;
	
	public static FPS instance;
	
	public void Awake() {
		instance = this;
		intervalStart = Time.realtimeSinceStartup;
	}
	
	public void Update() {
		frames++;
		
		float elapsed = Time.realtimeSinceStartup - intervalStart;
		fps = frames / elapsed;
		if (elapsed >= updateInterval) {
			frames = 0;
			intervalStart = Time.realtimeSinceStartup;
		}
	}
}
