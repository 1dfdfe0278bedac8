using UnityEngine;

/// <summary>
/// A text in the world that shows for lifeTime seconds, then removes itself.
/// </summary>
public class TextPop3D : MonoBehaviour {
	public TextMesh textMesh;
	public float lifeTime = 1.5f;
	
	private float age = 0;
	
	public void Update() {
		age += Time.deltaTime;
		if (age >= lifeTime) Destroy(gameObject);
	}
}
