/*
 * Spawns a TextPop3D showing text at a world position, facing the RGBCam camera; the last manager
 * to wake becomes instance.
 */
using UnityEngine;

[AddComponentMenu("Managers/TextPop3DManager")]
public class TextPopManager : MonoBehaviour {
	public TextPop3D textPrefab;
	public static TextPopManager instance;
	
	public void Awake() {
		if(instance!=null) Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
		instance = this;
	}
	
	public void Popup(Vector3 pos, string text) {
		// Turns the prefab's -forward toward the camera, then zeroes pitch and roll one at a time
		// so only yaw remains.
		var rot = Quaternion.FromToRotation(-Vector3.forward, RGBCam.instance.transformC.position - pos);
		var euler = rot.eulerAngles;
		euler.x = 0;
		rot.eulerAngles = euler;
		euler = rot.eulerAngles;
		euler.z = 0;
		rot.eulerAngles = euler;
		
		var text3d = (TextPop3D)Instantiate(textPrefab, pos, rot);
		text3d.textMesh.text = text;
	}
}
