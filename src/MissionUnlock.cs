/*
 * Marks a spot that reacts to a matching unlock type. It spawns a reward prefab there once and,
 * for fresh unlocks, queues a camera visit with a caption.
 */
using UnityEngine;

[System.SerializableAttribute()]
[AddComponentMenu("Level Tools/Missions/Mission Unlock")]
public class MissionUnlock : MonoBehaviour
{
    public Transform prefabSpawn;
    public EnumUnlockType type;
    public string text;
	
    private bool isUnlocked = false;

    void Start ()
    {
        // When no text is set, a caption is picked by unlock type; other types keep the empty
        // text.
        if (text == string.Empty) {
            switch (type) {
                case EnumUnlockType.Normal:
                    text = "New Unlock!";
                    break;

                case EnumUnlockType.Expert:
                    text = "New Unlock! (Expert Score)";
                    break;
            }
        }
    }

    public void UnlockExtras (EnumUnlockType type, bool fresh)
    {
        // on my own unlocking event
        // trigger everything tied to an unlock of mine
        if (type == this.type) {
            // isUnlocked makes repeat calls do nothing, so the prefab spawns at most once for this
            // component.
            if (!isUnlocked) {
                isUnlocked = true;
                // ensure there's a prefab linked
                if (prefabSpawn != null)
                    Instantiate (prefabSpawn, transform.position, transform.rotation);
                else
                    Debug.LogWarning ("MissionUnlock exists but no prefab linked", this);

                if (fresh) {
                    CameraQueue.Add (transform.position, text);
                }
            }
        }
    }
}
