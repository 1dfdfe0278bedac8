/*
 * Moves the bronto to a fixed spot and offers travel to another hub. Landing calls _BrontoLanded,
 * which locks the level and runs MoveToPosition. That coroutine eases the bronto onto
 * brontoPosition, then spawns the dialog and links it back here. The answer comes through
 * ClickedYes, which zooms the camera out, fades in the loading overlay and starts the hub flow, or
 * through ClickedNo, which unlocks the level and briefly blocks retriggering.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Level Tools/Hubs/Hub Transporter")]
public class HubTransporter : MonoBehaviour {
	public Hubs destination;
	public Transform brontoPosition;
	public HubTransportGUI prefabDialog;
	HubTransportGUI dialog;
	
	bool triggered = false;
	float lockedUntil = 0;
	
	// Triggered
	public void _BrontoLanded() {
		// triggered stays set until ClickedNo, so landing again during the move or while the
		// dialog is open does nothing. lockedUntil adds a 3 second grace period after a refusal.
		if(triggered || lockedUntil > Time.time) {
			return;
		}
		
		triggered = true;
		
		GameLevel.instance.LockOn();
		
		StartCoroutine(MoveToPosition());
	}
	
	public IEnumerator MoveToPosition() {
		Transform bronto = GameLevel.instance.bronto.transformC;
		Vector3 oldPos = bronto.position;
		Quaternion oldRot = bronto.rotation;
		Vector3 newPos = brontoPosition.position;
		
		Quaternion newRot = brontoPosition.rotation;
		
		GameLevel.instance.bronto.rigidbodyManager.SetDrag(2);
		float time = 0;
		float delta;
		while(time < 1) {
			delta = Mathfx.Hermite(time);
			bronto.position = Vector3.Lerp(oldPos, newPos, delta);
			bronto.rotation = Quaternion.Slerp(oldRot, newRot, delta);
			
			// Dividing by 1.5 makes the move take about 1.5 seconds; at 60 fps, time grows by
			// about 0.011 per frame.
			time += Time.deltaTime / 1.5f;
			yield return null;
		}
		
		yield return new WaitForSeconds(0.5f);
		GameLevel.instance.bronto.rigidbodyManager.SetDrag(1);
		
		dialog = Instantiate(this.prefabDialog) as HubTransportGUI;
		dialog.hubTransporter = this;
	}
	
	public IEnumerator ClickedYes() {
		CameraControl cam = FindObjectOfType(typeof(CameraControl)) as CameraControl;
		
		LoadingOverlay.instance.Show();
		float delta;
		float alpha = 0;
		Color newColor = LoadingOverlay.instance.graphic.color;
		newColor.a = alpha;
		LoadingOverlay.instance.graphic.color = newColor;
		
		float t = 0;
		while(t < 1) {
			delta = (1 - Mathfx.Sinerp(1 - t));
			// The field of view widens from 60 to 180 as delta goes from 0 to 1.
			cam.SetFOV(Mathf.Lerp(60, 180, delta));
			
			alpha = Helpers.PercentInRange(delta, 0.62f, 1);
			newColor = LoadingOverlay.instance.graphic.color;
			newColor.a = alpha;
			LoadingOverlay.instance.graphic.color = newColor;
			
			t += Time.deltaTime / 1.5f;
			yield return null;
		}
		
		// The last frame can end with t just below 1, so alpha is forced to 1 before leaving for
		// the destination hub.
		alpha = 1;
		newColor = LoadingOverlay.instance.graphic.color;
		newColor.a = alpha;
		LoadingOverlay.instance.graphic.color = newColor;
		
		GlobalGame.use.StartCoroutine( GlobalGame.use.FlowHub(this.destination) );
	}
	
	public void ClickedNo() {
		GameLevel.instance.LockOff();
		lockedUntil = Time.time + 3;
		
		triggered = false;
	}
}
