//
// GlobalGUI.cs
//

using UnityEngine;

// GlobalGUI methods
// We can spawn from menus and Global
// Persists between scenes, a whole bunch of services

[System.Serializable]
public class GlobalGUI : MonoBehaviour{

	/// <summary>
	/// Keeps one persistent GlobalGUI across scenes, and on Start copies Global's default skin into
	/// derived styles: gray-text disabled buttons, left-aligned buttons, and centred or
	/// right-aligned labels.
	/// </summary>
	public GUIStyle styleButtonDisabled;
	public GUIStyle styleButtonLeft;
	public GUIStyle styleButtonLeftDisabled;
	public GUIStyle styleLabelCentered;
	public GUIStyle styleLabelRight;

	public static GlobalGUI instance;
	public static GlobalGUI use;
	
	public void Awake() {
		if (instance) {
			Destroy(this.gameObject);
		} else {
			instance = this;
			use = this;
			
			transform.parent = null;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public void Start() {
		
		GUISkin skin = Global.instance.defaultSkin;
		
		// Without a default skin the styles keep their Inspector values; Start runs after every
		// Awake in the scene, so Global.instance is already set.
		if (!skin) return;
	
		styleButtonDisabled = new GUIStyle(skin.button);
		styleButtonDisabled.normal.textColor = Color.gray;
		
		styleButtonLeft = new GUIStyle(skin.button);
		styleButtonLeft.alignment = TextAnchor.UpperLeft;
		
		styleButtonLeftDisabled = new GUIStyle(styleButtonLeft);
		styleButtonLeftDisabled.normal.textColor = Color.gray;
		
		styleLabelCentered = new GUIStyle(skin.label);
		styleLabelCentered.alignment = TextAnchor.LowerCenter;
		
		styleLabelRight = new GUIStyle(skin.label);
		styleLabelRight.alignment = TextAnchor.MiddleRight;
	}
}
