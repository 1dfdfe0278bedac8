/*
 * Draws a mission panel: the mission name with an X button that ends the mission, and a box
 * listing the play time and each logged scoring event. Update rebuilds the score text every frame,
 * and OnGUI draws it with its alpha taken from a shared fade value. Start raises the fade after a
 * one-second wait, and Kill lowers it before destroying the object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("GUI/Mission GUI")]
[Serializable]
public class MissionGUI : MonoBehaviour
{
	
	
	public 	Mission mission;
	
	public GUISkin	skin;
	
	private float fade = 0.0f;
	
	private string scoreText = string.Empty;
	
	public 	IEnumerator Start()
	{
		fade = 0.0f;
		yield return new WaitForSeconds( 1);
		StartCoroutine( FadeIn());
	}
    
	public 	void Update()
	{
		var totalScore = 0;
		scoreText = string.Empty;
		
		// Start with the timer
		scoreText += "Play Time:\n" + Helpers.FloatToTimeString( mission.missionTimer) + "\n\n";
		
		
		// Loop through the events that have been logged
		var thisRecord = mission.info.thisRecord;
		var displayRecords = thisRecord.GetEventsSorted();
		foreach( DataScoreDisplay thisDisplay in displayRecords)
		{
			// A possible score of zero shows the score alone; otherwise it reads like 3/5.
			if( thisDisplay.possibleScore == 0)
			{
				scoreText += string.Format( "{0}:\n{1:#,0}\n\n", thisDisplay.text, thisDisplay.score);
			}
			else
			{
				scoreText += string.Format( "{0}:\n{1:#,0}/{2:#,0}\n\n", thisDisplay.text, thisDisplay.score, thisDisplay.possibleScore);
			}
			// Each event adds its score times its multiplier, and checked makes an overflow throw
			// instead of wrapping.
			totalScore = checked(totalScore + (thisDisplay.score * thisDisplay.multiplier));
		}
		
		scoreText += string.Format( "Score:\n{0:#,0}", totalScore);
	}
    
	public 	void OnGUI()
	{
		// Layout coordinates below, including the 1000 by 750 area, pass through this matrix.
		GUI.matrix = Global.instance.guiMatrix;
		
		GUI.skin = skin;
		
		// Apply the fade
		var tempColor = GUI.color;
		tempColor.a = fade;
		
		GUI.color = tempColor;
		
		// The console
		GUILayout.BeginArea(new Rect(0, 0, 1000, 750));
		
		// Name
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal( "box");
		GUILayout.Space( 10);
		GUILayout.Label( mission.info.name, "labelbig");
		GUILayout.Space( 10);
		// The skin is cleared so the X uses the default button style, then restored for the rest
		// of the panel.
		GUI.skin = null;
		// The X
		if( GUILayout.Button("X"))
		{
			mission.EndMission( false);
		}
		GUI.skin = skin;
		
		GUILayout.Space( 10);
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical( "box");
		GUILayout.Label( scoreText);
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		
	
		
		
		// End the console
		GUILayout.EndArea();
	}
	
	IEnumerator FadeIn()
	{	
		// Progress runs from 0 to 1 over about 1.5 seconds, and the loop can stop short of 1, so
		// fade is set exactly afterwards.
		for( var ms = 0.0f; ms < 1.0f; ms += Time.deltaTime / 1.5f)
		{
			fade = Mathfx.Sinerp( ms);
			yield return null;
		}
		
		fade = 1;
	}

	/// <summary>
	/// Waits for the fade-out to finish before destroying the game object.
	/// </summary>
	public 	IEnumerator Kill()
	{
		yield return StartCoroutine( FadeOut());
		Destroy( gameObject);
	}
	
	IEnumerator FadeOut()
	{
		for( var ms = 0.0f; ms < 1.0f; ms += Time.deltaTime / 1.5f)
		{
			fade = 1 - Mathfx.Sinerp( ms);
			yield return null;
		}
		
		fade = 0;
	}
}
