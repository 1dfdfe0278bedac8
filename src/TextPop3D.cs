using UnityEngine;

/// <summary>
/// A text in the world that drifts up for lifeTime seconds, then removes itself.
/// </summary>
public class TextPop3D : MonoBehaviour {
	public TextMesh textMesh;
	public float lifeTime = 1.5f;
	public float riseSpeed = 2;
	
	private float age = 0;
	
	public void Update() {
		transform.position += Vector3.up * riseSpeed * Time.deltaTime;
		
		age += Time.deltaTime;
		if (age >= lifeTime) Destroy(gameObject);
	}
}
