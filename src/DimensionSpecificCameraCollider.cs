/// <summary>
/// Puts this collider on Layers.IgnoreRaycast while its dimension is active and on layer 0
/// otherwise, both at start and on every dimension change message. The camera's collision raycasts
/// test only that layer.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Camera-Control/Dimension Specific Camera Collider")]
public class DimensionSpecificCameraCollider : UnityEngine.MonoBehaviour
{
	public Dimensions dimension = Dimensions.red;
	
	public void Start()
	{
		Messenger.instance.Listen("dimension", this.gameObject);
		if (GameLevel.instance.activeDimension != dimension)
			this.gameObject.layer = 0;
		else
			this.gameObject.layer = Layers.IgnoreRaycast;
	}
	
	public void _DimensionChange(MessageDimensionChange msg)
	{
		if (msg.newDimension != dimension)
			this.gameObject.layer = 0;
		else
			this.gameObject.layer = Layers.IgnoreRaycast;
	}
}
