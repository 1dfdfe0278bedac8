/// <summary>
/// Adds a short ShakeObject to this object when the bronto's feet collide, scales its strength by
/// the collision percent, and allows at most one shake every delayShake seconds.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Camera-Control/Camera Shake Controller")]
public class CameraShakeController : UnityEngine.MonoBehaviour
{
	public float delayShake = 2.0f;
	private float nextShake = 0;
	
	public void Start()
	{
		Messenger.instance.Listen("bronto", this);
	}
	
	public void _BrontoCollide(MessageBrontoCollide message)
	{
		if (nextShake < UnityEngine.Time.time && message.area == "feet")
		{
			ShakeObject shake = (ShakeObject)gameObject.AddComponent(typeof(ShakeObject));
			shake.duration = 0.7f;
			shake.strength = message.percent * 1.5f;
			
			nextShake = UnityEngine.Time.time + delayShake;
		}
	}
}
