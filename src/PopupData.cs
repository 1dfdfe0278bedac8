using UnityEngine;

/// <summary>
/// One popup: its text, shown at a transform's screen position until destroy is set.
/// </summary>
public class PopupData {
	public Transform transform;
	public GUIContent content;
	public bool destroy = false;
	
	public PopupData(Transform transform, GUIContent content) {
		this.transform = transform;
		this.content = content;
	}
}
