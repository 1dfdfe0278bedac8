/*
 * Penalises the bronto's score colliders for hitting this object while one of its listed missions
 * is active. Each counted hit subtracts scorePerHit, adds timePerHit and shows a popup at the
 * contact point. Mission messages set and clear the active mission.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Level Tools/Missions/ScoreDeductCollider")]
public class ScoreDeductCollider : MonoBehaviour {
	public int scorePerHit = 0;
	public float timePerHit = 0;
	
	public float repeatTime = 5;
	
	public Mission[] missions;
	Mission activeMission;
	
	/// <summary>
	/// A value of -1 means ready for the next hit. From 0 upward it counts the seconds since the
	/// last counted hit and is reset to -1 once it reaches repeatTime.
	/// </summary>
	float colTimer = -1;
	
	public void Start() {
		Messenger.instance.Listen("mission", this);
	}
	
	public void Update() {
		if(!activeMission) {
			return;
		}
		
		// Tick Timer
		if(colTimer >= repeatTime) {
			colTimer = -1;
		}
		
		if(colTimer >= 0) {
			colTimer += Time.deltaTime;
		}
	}
	
	public void OnCollisionEnter(Collision col) {
		if(!activeMission) {
			return;
		}
		
		if(GameLevel.instance.bronto.IsScoreCollider(col.collider)) {
			if(colTimer < 0) {
				activeMission.AddScore(-scorePerHit);
				activeMission.AddTime(timePerHit);
				
				// Notify the player
				string message = string.Empty;
				if(scorePerHit != 0) {
					message += "- " + scorePerHit + "\n";
				}
				
				if(timePerHit != 0.0f) {
					message += "Time + " + timePerHit.ToString("f1");
				}
				
				TextPopManager.instance.Popup(col.contacts[0].point, message);
				
				colTimer = 0;
			}
		}
	}
	
	public void _MissionStart(MessageMissionStart msg) {
		foreach(Mission mission in missions) {
			// A mission not listed in missions leaves activeMission unchanged.
			if(mission == msg.mission) {
				activeMission = msg.mission;
			}
		}
	}
	
	public void _MissionEnd(MessageMissionEnd msg) {
		activeMission = null;
		colTimer = -1;
	}
}
