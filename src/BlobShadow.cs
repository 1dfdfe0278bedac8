/*
 * Keeps a projector-based shadow on the camera layer of the current dimension. Start caches the
 * Projector and registers with Messenger for "dimension", and _DimensionChange switches the layer
 * on each change.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Rendering/Blob Shadow")]
public class BlobShadow : MonoBehaviour {
	
	
	private Projector projC;

	
	public void Start() {
		projC = ( Projector )this.GetComponent(typeof(Projector));
		Messenger.instance.Listen("dimension", this);
	}
	
	public void _DimensionChange(MessageDimensionChange msg) {
		// Red maps to CameraDream and any other dimension maps to CameraDeath. The projector
		// ignores every layer but that one, so the shadow falls only on objects drawn for the same
		// dimension.
		if(msg.newDimension == Dimensions.red) {
			gameObject.layer = Layers.CameraDream;
			projC.ignoreLayers = ~(1 << Layers.CameraDream); //everything, but layer 9
		}
		else {
			gameObject.layer = Layers.CameraDeath;
			projC.ignoreLayers = ~(1 << Layers.CameraDeath); //everything, but layer 17
		}
	}
	
	

}
