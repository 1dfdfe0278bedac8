/*
 * Switches the level between the red and blue dimensions when the bronto's trigger enters, and
 * shows which dimension it leads to. Entry builds a MessageDimensionChange from the active
 * dimension to destDimension, then plays a half-second fade out and back in. Dimension messages
 * return through _DimensionChange. There UpdateDimension hides a one-way portal outside
 * sourceDimension and otherwise gives it the opposite dimension's material.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Level Tools/Portal")]
public class Portal : MonoBehaviour {
	public PortalType portalType = PortalType.TwoWay;
	public Dimensions sourceDimension = Dimensions.red;
	Dimensions destDimension;
	
	public void Start() {
		// It is set here as well, because UpdateDimension leaves it unchanged for a hidden one-way
		// portal.
		destDimension = (GameLevel.instance.activeDimension == Dimensions.red ? Dimensions.blue : Dimensions.red);
		
		Messenger.instance.Listen("dimension", gameObject);
		UpdateDimension(GameLevel.instance.activeDimension);
	}
	
	public void OnTriggerEnter(Collider col) {
		if(col != GameLevel.instance.bronto.trigger) {
			return;
		}
		
		// A one-way portal only works from its sourceDimension.
		if(portalType == PortalType.OneWay && GameLevel.instance.activeDimension != sourceDimension) {
			return;
		}
		
		// The message is not stored, and nothing else in this method changes the dimension.
		new MessageDimensionChange(GameLevel.instance.activeDimension, destDimension);
		StartCoroutine(TemporarilyDeactivate());
	}
	
	public void _DimensionChange(MessageDimensionChange msg) {
		UpdateDimension(msg.newDimension);
	}
	
	void UpdateDimension(Dimensions activeDimension) {
		if(portalType == PortalType.OneWay && activeDimension != sourceDimension) {
			renderer.enabled = false;
		}
		else {
			renderer.enabled = true;
			
			switch(activeDimension) {
				case Dimensions.red:
					renderer.material = GameLevel.instance.allBlue;
				break;
				
				case Dimensions.blue:
					renderer.material = GameLevel.instance.allRed;
				break;
				
				default:
					Debug.LogWarning("Invalid Destination Dimension!");
				break;
			}
			
			destDimension = (activeDimension == Dimensions.red ? Dimensions.blue : Dimensions.red);
		}
	}
	
	// Fade out, then fade back in
	public IEnumerator TemporarilyDeactivate() {
		float fadeTime = 0.5f;
		
		float start = Time.time;
		float newAlpha;
		Color newColor;
		while(Time.time - start < fadeTime) {
			// Change Alpha
			newAlpha = Mathf.Lerp(1, 0, (Time.time - start) / fadeTime );
			
			newColor = renderer.material.color;
			newColor.a = newAlpha;
			
			renderer.material.color = newColor;
			yield return null;
		}
		
		start = Time.time;
		while(Time.time - start < fadeTime) {
			// Change Alpha
			newAlpha = Mathf.Lerp(0, 1, (Time.time - start) / fadeTime );
			
			newColor = renderer.material.color;
			newColor.a = newAlpha;
			
			renderer.material.color = newColor;
			yield return null;
		}
	}
}
