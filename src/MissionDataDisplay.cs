/*
 * Shows the active mission's timer and raw score in a label near the bottom centre of the screen,
 * refreshed every frame.
 */
using System;
using UnityEngine;


[Serializable]
public class MissionDataDisplay : MonoBehaviour
{
	public bool visible = true;
	
	private string labelStr = string.Empty;
	
	public void OnGUI()
	{
		if(!visible) return;
		// The box is 200 wide, centred horizontally, with its top at 80% of the screen height.
		GUI.Label( new Rect( Screen.width * 0.5f - 100, Screen.height * 0.8f, 200, 100), labelStr);
	}
	
	public void Update()
	{
		if( GameLevel.instance.activeMission)
			labelStr = string.Format( "Time: {0:0.000}\n", GameLevel.instance.activeMission.missionTimer) + string.Format( "Raw Score: {0:000}\n", GameLevel.instance.activeMission.info.thisRecord.rawScore);
	}
}
