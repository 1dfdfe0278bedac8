/*
 * Reveals an unlock when UnlockExtras is called with a matching unlock type. The first matching
 * call spawns prefabSpawn here, sends _UnlockExtras with the spawned transform to this object's
 * components, and, when fresh is true, queues a camera visit that shows text.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Level Tools/Hubs/Level Unlock")]
public class LevelUnlock : MonoBehaviour {
	public Transform prefabSpawn;
	public EnumUnlockType type;
	
	public string text;
	
	bool isUnlocked = false;
	
	public void Start() {
		// Only an empty text gets a default chosen by type; text that is already set is kept.
		if(text == string.Empty) {
			switch(type) {
				case EnumUnlockType.Normal:
					text = "New Unlock!";
				break;
				
				case EnumUnlockType.Expert:
					text = "New Unlock! (Expert Score)";
				break;
			}
		}
	}
	
	public void UnlockExtras(EnumUnlockType type, bool fresh) {
		if(type != this.type) {
			return;
		}

		Transform newSpawn = null;
		if(!isUnlocked) {
			isUnlocked = true;
			// Need to tell them they have this now
			
			if(prefabSpawn) {
				newSpawn = Instantiate(prefabSpawn, this.transform.position, this.transform.rotation) as Transform;
			}
			else {
				Debug.LogWarning("LevelUnlock exists but no prefab linked", this);
			}
			
			gameObject.SendMessage("_UnlockExtras", newSpawn, SendMessageOptions.DontRequireReceiver);
			
			if(fresh) {
				CameraQueue.Add(this.transform.position, text);
			}
		}
	}
}
