/*
 * Shows a travel prompt for the assigned hubTransporter, which must be set before Start, because
 * Start looks up the destination's name in the global hub list by its index. "Stay Here" calls
 * ClickedNo, "Go There!" starts ClickedYes, and either button then destroys this dialog's object.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("GUI/Hub Transport Dialog")]
public class HubTransportGUI : MonoBehaviour
{
	public GUISkin skin;
	
	[HideInInspector]
	public HubTransporter hubTransporter;
	
	// Cache
	private string destinationName;

	// Start up cache
	public void Start()
	{
		destinationName = GlobalGame.use.hubList[(int)hubTransporter.destination].name;
	}
	
	// Do it
	public void OnGUI()
	{
		// Skin
		GUI.matrix = Global.instance.guiMatrix;
		GUI.skin = skin;
		
		GUILayout.BeginArea(new Rect(300, 300, 400, 225), string.Empty, "travelbox");
		GUILayout.BeginVertical();
		
		GUILayout.Label("Change Levels", "h1");
		GUILayout.Label("This portal goes to " + destinationName + ".  Do you...", "traveltext");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Stay Here"))
		{
			hubTransporter.ClickedNo();
			Cleanup();
		}
		if(GUILayout.Button("Go There!"))
		{
			// The coroutine is started on the transporter, so it keeps running after Cleanup
			// destroys this object.
			hubTransporter.StartCoroutine(hubTransporter.ClickedYes());
			Cleanup();
		}
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
	
	// Cleanup and go
	private void Cleanup()
	{
		Destroy(gameObject);
	}
}
