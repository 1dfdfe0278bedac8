using System.Collections;
using System;
using UnityEngine;

/// <summary>
/// Debug mission that ends when its check passes; spawn positions must carry one of the known tags.
/// </summary>
[System.Serializable]
[AddComponentMenu("Debugging/Debug Mission")]
public class DebugMission : MonoBehaviour
{
	public DebugMissionMode missionMode = DebugMissionMode.Ordered;
	
	// The components, the list is setup when building a new level.
	public Transform[] spawnPositions;
	/// <summary>
	/// Never set; CheckComplete in Unordered mode iterates over it, so a null list
	/// throws.
	/// </summary>
	public ArrayList missionComponents; // Type: MissionComponent
	
	public Component firstComponent; // Type: MissionComponent
	
	// C: Mission
	private Mission missionC;
	
	// Hook
	public void Start()
	{
		missionC = (Mission)GetComponent(typeof(Mission));
	}
	
	// Check to see if this mission is complete
	public void CheckComplete(Component thisComponent)
	{
		// Starts true, and nothing shown clears it, so any call ends the mission.
		bool success = true;
		
		// Shared Items
		if(missionMode == DebugMissionMode.Unordered)
		{
			foreach(Component component in missionComponents)
			{
			}
		}
		else if(missionMode == DebugMissionMode.Ordered)
		{
		}
		
		// Mission accomplished!
		if(success)
		{
			// End Mission
			if(missionC.endTrigger)
				missionC.endTrigger.Activate(true);
			else
				missionC.EndMission(true);
		}
	}
	
	// Spawn components (new level)
	public void SpawnComponents()
	{
		// Go
		for(int i = 0; i < spawnPositions.Length; i++)
		{
			// Direction
			switch(spawnPositions[i].tag)
			{
				case "MissionObjectShared":
				break;
			
				// Debug Components
				case "MissionObjectDream":
				case "MissionObjectDeath":
				break;
			
				// Oops
				default:
					// One bad tag stops the whole loop, so any later positions are skipped.
					Debug.LogError("Debug Component placement transform has improper tag", spawnPositions[i]);
				return;
			}
			
			// Ordered
			if(missionMode == DebugMissionMode.Ordered && i > 0)
			{
			}
		}
	}

	/*
		Messages
	*/
	
	public IEnumerator _MissionStart(MessageMissionStart msg)
	{
		// Every mission broadcasts this message, so only the one on this object should react.
		if(msg.mission == missionC)
		{
			// Add all the mission components in it
			SpawnComponents();
			
			// And One
			yield return null;
			
			// End timer
			if(missionC.endTrigger)
				missionC.endTrigger.Activate(false);
			
			// Mode
			if(missionMode == DebugMissionMode.Unordered)
			{
			}
			else if(missionMode == DebugMissionMode.Ordered)
			{
			}
		}
		
		// The other mission's case ends here without waiting a frame.
		yield break;
	}
	
	// Mission End
	public void _MissionEnd(MessageMissionEnd msg)
	{
		if(msg.mission == missionC)
		{
		}
	}
}
