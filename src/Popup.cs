using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws each registered popup's text centred on its transform's screen position.
/// </summary>
[AddComponentMenu("GUI/Popup/Popup")]
public class Popup : MonoBehaviour {
	public Vector2 size = new Vector2(300, 40);
	
	private List<PopupData> popups = new List<PopupData>();
	
	public static Popup instance;
	
	public void Awake() {
		instance = this;
	}
	
	public void RegisterPopup(PopupData popup) {
		popups.Add(popup);
	}
	
	public void OnGUI() {
		// Those marked destroy, or whose transform has gone, are dropped.
		popups.RemoveAll(p => p.destroy || !p.transform);
		
		Camera cam = Camera.main;
		if (!cam) return;
		
		foreach (PopupData popup in popups) {
			Vector3 pos = cam.WorldToScreenPoint(popup.transform.position);
			// Nothing behind the camera.
			if (pos.z < 0) continue;
			
			// Screen y runs up, GUI y runs down.
			GUI.Label(new Rect(pos.x - size.x / 2, Screen.height - pos.y - size.y / 2, size.x, size.y), popup.content.text);
		}
	}
}
