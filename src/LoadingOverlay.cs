using UnityEngine;

[System.Serializable]
[AddComponentMenu("Global/Loading Overlay")]
public class LoadingOverlay : MonoBehaviour {
	
	public GUITexture graphic;
	
	/*
	 *		class to handle the refs for the placeholder
	*/
	public static LoadingOverlay instance;
	public void Awake(){
		if(instance != null){
			Destroy(gameObject);
		} else {
		    instance = this;
		    transform.parent = null;
		    DontDestroyOnLoad(gameObject);
		}		
	}
	
	// Set loading screeb to front of the level
	public void  Show (){
		camera.enabled = true;
		graphic.enabled = true;
	}
	
	/// <summary>
	/// Both must be turned off together, or the overlay camera keeps rendering.
	/// </summary>
	public void  Hide (){
		camera.enabled = false;
		graphic.enabled = false;
	}
}
