using UnityEngine;

[System.Serializable]
[AddComponentMenu("Rendering/Blob Shadow")]
public class BlobShadow : MonoBehaviour {
	
	
	private Projector projC;

	
	public BlobShadow(){
	}
	
	public void Start() {
		projC = ( Projector )this.GetComponent(typeof(Projector));
		Messenger.instance.Listen("dimension", this);
	}
	
	/// <summary>
	/// ignoreLayers gets every bit but one, so the shadow lands only on layer 9 (red) or 17
	/// (others), the layer the object moves to.
	/// </summary>
	public void _DimensionChange(MessageDimensionChange msg) {
		if(msg.newDimension == Dimensions.red) {
			gameObject.layer = 9;
			projC.ignoreLayers = ~(1 << 9); //everything, but layer 9
		}
		else {
			gameObject.layer = 17;
			projC.ignoreLayers = ~(1 << 17); //everything, but layer 17
		}
	}
	
	

}
