using UnityEngine;

/// <summary>
/// Frames per second, counted over each updateInterval of real time.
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
		if (elapsed >= updateInterval) {
			fps = frames / elapsed;
			frames = 0;
			intervalStart = Time.realtimeSinceStartup;
		}
	}
}
