//
// GlobalGame.cs
//

using UnityEngine;
using System.Collections;

// Persists between scenes, a whole bunch of services

[System.Serializable]
public class GlobalGame : MonoBehaviour 
{
	public DataHubLevel[] hubList;
	[HideInInspector]
	public DataHubLevel currentHub;
	
	public bool disableStunEffect = false;
	public TextOverlay prefabTextOverlay;
	
	public static GlobalGame use;
	
	public void Awake() 
	{
		//Singleton behavior
		if (use) 
		{
			Destroy(this.gameObject);
		} 
		else 
		{
			use = this;
		}
	}

	//Title is a special name in the API layer
	public void _FlowTitle() 
	{
		Global.use.StartCoroutine(Global.use.StreamLevel((int)Levels.Title)); 
	}
	
	//When FlowGame and ChooseLevel is called, go here
	public IEnumerator _FlowGame() 
	{
		// Always enters the first hub; hubList must have at least one entry.
		currentHub = hubList[0];
		
		LoadingOverlay.instance.Show();
		// Waits one frame so the loading overlay is drawn before streaming starts.
		yield return null;
		Global.use.StartCoroutine(Global.use.StreamLevel(currentHub.levelID));
	}
	
	public void FlowAnimatic() 
	{
		Global.use.StartCoroutine(Global.use.StreamLevel((int)Levels.Animatic));
	}
	
	public IEnumerator FlowHub(Hubs hub) 
	{
		// The Hubs enum value indexes hubList directly, so the two must stay in the same order.
		currentHub = hubList[(int)hub];
		
		// If level exists, load it
		if (Application.CanStreamedLevelBeLoaded(currentHub.levelID)) 
		{
			LoadingOverlay.instance.Show();
			yield return null;
			Application.LoadLevel(currentHub.levelID);
		} 
		else 
		{
			// Otherwise the hub is still streaming, and HubLoad waits for it
			Application.LoadLevel((int)Levels.HubLoad);
		}
	}
	
}
