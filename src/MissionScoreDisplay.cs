/*
 * Slides a label carrier, parented to the GUI camera, between an off-screen and an on-screen local
 * position and fades its text. Start parents and places it off screen, then Show moves it on and
 * fades the text in. Hide fades the text out, moves it off and destroys it. Update steps toward
 * whichever target the current move set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("GUI/Mission Score Display")]
[Serializable]
public class MissionScoreDisplay : MonoBehaviour
{
	public Vector3 onScreenPosition = new Vector3( 4.55f, -3.6f, 2);
	public Vector3 offScreenPosition = new Vector3(	4.55f, 4, 2);
	public float fallSpeed = 15;
	public float fadeSpeed = 1;
	
	public string text = string.Empty;
	
	public Rect guiRect = new Rect( 865, 690, 150, 50);
	
	private Vector3 desiredPosition;
	
	private float textFade = 0;
	
	private Transform transformC;
	
	public IEnumerator Start()
	{	
		transformC = transform;
		transformC.parent = GUICam.instance.transform;
		transformC.localRotation = Quaternion.Euler( 180, 0, 0);
		transformC.localPosition = offScreenPosition;
		yield return null;
		StartCoroutine( Show());
	}
	
	public void Update()
	{
		// The step is the whole remaining distance when that is under fallSpeed times deltaTime,
		// and otherwise exactly that maximum, so the position lands on its target and the move
		// loops end; with 15 and 0.02 the cap is 0.3 per frame.
		var d = (desiredPosition - transformC.localPosition).normalized * Mathf.Lerp( 0, fallSpeed * Time.deltaTime, (desiredPosition - transformC.localPosition).magnitude / fallSpeed / Time.deltaTime);
		transformC.localPosition += d;
	}
	
	public IEnumerator Show()
	{
		yield return StartCoroutine( MoveOnScreen());
		
		while( textFade < 1)
		{
			textFade = Mathf.Clamp01( textFade + (fadeSpeed * Time.deltaTime));
			yield return null;
		}
	}
	
	public IEnumerator Hide()
	{
		while( textFade > 0)
		{
			textFade = Mathf.Clamp01( textFade - (fadeSpeed * Time.deltaTime));
			yield return null;
		}
		
		yield return StartCoroutine( MoveOffScreen());
	}
	
	
	public IEnumerator MoveOnScreen()
	{
		desiredPosition = onScreenPosition;
		while( transformC.localPosition != onScreenPosition)
		{
			yield return null;
		}
	}
	
	public IEnumerator MoveOffScreen()
	{
		desiredPosition = offScreenPosition;
		while( transformC.localPosition != offScreenPosition)
		{
			yield return null;
		}
		
		Destroy( gameObject);
	}
	
	
	public void OnGUI()
	{
		var dim = GameLevel.instance.activeDimension;
		// Only the red and blue dimensions change the skin; any other keeps the current one.
		if( dim == Dimensions.red)
		{
			GUI.skin = GameLevel.instance.dreamSkin;
		} else if( dim == Dimensions.blue)
		{
			GUI.skin = GameLevel.instance.deadSkin;
		}
		
		
		// Apply the fade
		var tempColor = GUI.color;
		tempColor.a = textFade;
		
		GUI.color = tempColor;
		
		GUI.matrix = Global.instance.guiMatrix;
		
		if( textFade > 0)
			GUI.Label( guiRect, text, "timerlabel");
	}
}
