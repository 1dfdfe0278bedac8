/*
 * Keeps each Mission in the scene in step with the Evvivan web service. On Start it fetches info
 * and score tables for all missions. When a mission ends it submits the score, stores the returned
 * ranks and refetches that mission. Each successful fetch rebuilds the missions' info and
 * re-checks level unlocks from summed scores. initialLoadComplete stays false until the first
 * successful fetch; it gates the alphabetical list and is the flag passed to unlock calls.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Global/Mission Evvivan Connector")]
public class MissionManager : MonoBehaviour {
	public static MissionManager instance;
	public MissionSummary missionSummaryPrefab;
	
	///////////////////
	// SHARED OBJECTS//
	///////////////////
	public Platform platformTriggerShared;
	public Ring ringShared;
	public Collectible collectibleShared;
	public MissionFlowTrigger startTriggerShared;
	public MissionFlowTrigger endTriggerShared;
	
	
	/////////////////
	// DREAM STATE //
	/////////////////
	public Platform platformTriggerDream;
	public Ring ringDream;
	public Collectible collectibleDream;
	public MissionFlowTrigger startTriggerDream;
	public MissionFlowTrigger endTriggerDream;
	
	/////////////////
	// DEATH STATE //
	/////////////////
	public Platform platformTriggerDeath;
	public Ring ringDeath;
	public Collectible collectibleDeath;
	public MissionFlowTrigger startTriggerDeath;
	public MissionFlowTrigger endTriggerDeath;
	
	
	
	[HideInInspector]
	public Mission[] allMissions;
	[HideInInspector]
	public LevelUnlock[] unlocks;
	
	public bool initialLoadComplete = false;
	
	/// <summary>
	/// A second manager destroys its own GameObject, so instance stays the first one.
	/// </summary>
	public void Awake() {
		if(instance != null) {
			Destroy(gameObject);
		} else {
			instance = this;
		}
	}
	
	/// <summary>
	/// Both arrays are captured once here; CheckUnlocks and CheckLevelAchievements read them later.
	/// </summary>
	public void Start() {
		allMissions = (Mission[])FindObjectsOfType(typeof(Mission));
		unlocks = (LevelUnlock[])FindObjectsOfType(typeof(LevelUnlock));
		GetAllMissionData();
		Messenger.instance.Listen("mission", this);
	}
	
	/// <summary>
	/// The score is submitted only for a mission whose data came from the server, but the summary
	/// is shown either way.
	/// </summary>
	public void _MissionEnd(MessageMissionEnd msg) {
		if(msg.mission.loaded)
			StartCoroutine(SendScoreData(msg.mission));
		
		StartCoroutine(DisplaySummary(msg.mission, MissionSummaryDialog.AllTime));
	}
	
	/// <summary>
	/// Returns null until the first fetch succeeds, and leaves hidden missions out. Names map back
	/// through a table, so duplicate names resolve to the last one found: B, A, B sort to A, B, B
	/// and both B slots hold the same mission.
	/// </summary>
	public Mission[] GetMissionsAlphabetical() {
		if(!initialLoadComplete) return null;
		var missions = (Mission[])FindObjectsOfType(typeof(Mission));
		var lookup = new Hashtable();
		var missionNames = new UnityScript.Lang.Array();
		foreach (var mission in missions) {
			if (mission.hide) continue;
			missionNames.Add(mission.info.name);
			lookup[mission.info.name] = mission;
		}
		missionNames.Sort();
		var result = new Mission[missionNames.length];
		for (int i = 0;i < missionNames.length;i++) result[i] = (Mission) (lookup[missionNames[i]]);
		return result;
	}
	
	public IEnumerator SendScoreData(Mission mission) {
		DataMissionScore scoreData = mission.info.thisRecord;
		
		EvvivanForm form = Evvivan.GetForm();
		form.AddObject("scoreData", scoreData);
		yield return form.Submit("jetpack_new_missionscore");
		
		if(form.OK()) {
			string[] lines = form.GetLines();
			scoreData.rankPlayer = Helpers.ParseInt(lines[1]);
			scoreData.rankToday = Helpers.ParseInt(lines[2]);
			scoreData.rankAllTime = Helpers.ParseInt(lines[3]);
			scoreData.webSaved = true;
			
			/////////////////////////////////
			// TRIGGER RELOAD OF MISSION //
			/////////////////////////////////
			// OK, so this is a bit ugly, but rather than do something in missions that
			// triggers a reload based on the 'webSaved' flag, I'm just going to trigger
			// a reload here (the only place it can become true outside of initial load)
			StartCoroutine(GetMissionData(new Mission[]{mission}));
			
		} else {
			Debug.LogWarning("Sending score data failed: " + form.Error());
			scoreData.webSaved = true;
			scoreData.rankAllTime = -1;
			scoreData.rankPlayer = -1;
			scoreData.rankToday = -1;
		}
	}
	
	
	public void GetAllMissionData() {
		StartCoroutine(GetMissionData(allMissions));
	}
	
	/// <summary>
	/// Mission IDs are sent each followed by a tab, so IDs 3 and 7 go out as 3, tab, 7, tab.
	/// </summary>
	public IEnumerator GetMissionData(Mission[] missions) {
		var missionIDList = new Hashtable();
		string idstringlist = "";
		foreach(var m in missions) {
			missionIDList[m.missionID] = m;
			idstringlist += m.missionID + "\t";
		}
		
		var form = Evvivan.GetForm();
		form.AddField("missionList", idstringlist);
		yield return form.Submit("jetpack_get_missions");
		
		if(form.OK()) {
			var lines = form.GetLines();
			Mission currentMission = null;
			MissionInfo currentInfo = null;
			string scoreType = null;
			DataMissionScore currentScore = null;
			
			UnityScript.Lang.Array scoreArray = null;
			var scores = new Hashtable();
			
			for(int i = 1; i < lines.Length; i++) {
				if(!lines[i].Contains("\t")) continue;
				var parts = lines[i].Split('\t');
				string type = parts[0];
				string val = parts[1];
				val = val.Replace("^","\n");
				
				if(type == "MISSION") {
					currentInfo = new MissionInfo(val);
					currentMission = (Mission)missionIDList[val];
					// The mission's own submitted record is carried over so a refetch keeps it.
					if(currentMission.info.thisRecord != null) currentInfo.thisRecord = currentMission.info.thisRecord;
					currentMission.info = currentInfo;
					// Score lists restart per mission, so each mission expects its own user,
					// alltime and daily SCORES lines before ENDMISSION.
					scores = new Hashtable();
				} else if(type == "SCORES") {
					if(scores[val] == null) scores[val] = new UnityScript.Lang.Array();
					scoreType = val;
				} else if(type == "SCOREDATA") {
					currentScore = DataMissionScore.Create(currentMission.missionID);
					scoreArray = (UnityScript.Lang.Array)scores[scoreType];
					scoreArray.Add(currentScore);
					
				} else if(type == "ENDMISSION") {
					scoreArray = (UnityScript.Lang.Array)scores["user"];
					currentInfo.scoresUser = (DataMissionScore[])scoreArray.ToBuiltin(typeof(DataMissionScore));
					
					scoreArray = (UnityScript.Lang.Array)scores["alltime"];
					currentInfo.scoresAllTime = (DataMissionScore[])scoreArray.ToBuiltin(typeof(DataMissionScore));
					
					scoreArray = (UnityScript.Lang.Array)scores["daily"];
					currentInfo.scoresDaily = (DataMissionScore[])scoreArray.ToBuiltin(typeof(DataMissionScore));
					
					// some more stats
					if(currentInfo.scoresUser.Length > 0) {
						currentInfo.completed = true;
						
						// Only the first user score is compared, and it must beat a goal strictly;
						// an equal score does not count.
						if(currentInfo.scoresUser[0].score > currentInfo.goalNormal) {
							currentInfo.goalNormalComplete = true;
							currentMission.UnlockExtras(EnumUnlockType.Normal, initialLoadComplete);
						}
						
						if(currentInfo.scoresUser[0].score > currentInfo.goalExpert) {
							currentInfo.goalExpertComplete = true;
							currentMission.UnlockExtras(EnumUnlockType.Expert, initialLoadComplete);
						}
					}
					
					currentMission.loaded = true;
				}
				
				
				// Prefixed rows set a field by name on the current info or score: m.name with
				// value A^B sets the info's name to A, newline, B.
				if(type.Substring(0,2) == "m.") Helpers.SetField(currentInfo, type.Substring(2), val);
				if(type.Substring(0,2) == "s.") Helpers.SetField(currentScore, type.Substring(2), val);
				
			}
			
			foreach(var m in missions) {
				if(!m.loaded) {
					Debug.LogWarning("mission ID not web-loaded:  " + m.missionID);
				}
			}
			
			// Unlocks are checked before initialLoadComplete is set, so the first load passes
			// fresh as false.
			CheckUnlocks();
			initialLoadComplete = true;
		} else {
			Debug.Log("mission script reported failure...");
			form.DebugInfo();
		}
	}
	
	/// <summary>
	/// Unlocks fire when the summed first user scores beat the summed goals: bests of 60 and 50
	/// give 110, which beats normal goals 40 plus 50 (90) but not expert goals 70 plus 60 (130).
	/// </summary>
	public void CheckUnlocks() {
		// Before the first load completes, unlocks are applied with fresh set to false; after it
		// they pass true.
		bool fresh = initialLoadComplete;
		int totalScore = 0;
		int silverScore = 0;
		int goldScore = 0;
		int silverHave = 0;
		int goldHave = 0;
		
		foreach(var m in allMissions) {
			if(m.info.scoresUser.Length > 0) totalScore += m.info.scoresUser[0].score;
			silverScore += m.info.goalNormal;
			goldScore += m.info.goalExpert;
			
			if(m.info.goalNormalComplete) silverHave++;
			if(m.info.goalExpert != 0) goldHave++;
		}
		
		// check for silver unlocks
		if(totalScore > silverScore)
			foreach(var x in unlocks) x.UnlockExtras(EnumUnlockType.Normal, fresh);
		
		// check for gold unlocks
		if(totalScore > goldScore)
			foreach(var x in unlocks) x.UnlockExtras(EnumUnlockType.Expert, fresh);
	}
	
	/// <summary>
	/// Waits three seconds, then uses the same sums as CheckUnlocks but with &gt;=, so a total
	/// equal to the summed goals earns the achievement.
	/// </summary>
	public IEnumerator CheckLevelAchievements() {
		yield return new WaitForSeconds(3);
		int scoreTotal = 0;
		int silverScore = 0;
		int goldScore = 0;
		foreach(var m in allMissions) {
			if(m.info.scoresUser.Length > 0) scoreTotal += m.info.scoresUser[0].score;
			silverScore += m.info.goalNormal;
			goldScore += m.info.goalExpert;
		}
		
		if(scoreTotal >= silverScore)
			EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(GlobalGame.use.currentHub.achievementSilver));
		
		if(scoreTotal >= goldScore)
			EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(GlobalGame.use.currentHub.achievementGold));
	}
	
	/// <summary>
	/// The fly-in coroutine is started on the summary itself, so it belongs to that object rather
	/// than this manager.
	/// </summary>
	public IEnumerator DisplaySummary(Mission mission, MissionSummaryDialog dialog) {
		MissionSummary missionSummary = (MissionSummary) Instantiate(
			missionSummaryPrefab,
			mission.transform.position,
			Quaternion.identity
		);
		missionSummary.mission = mission;

		yield return null; // allow the system to precompute from Awake in these objects
		missionSummary.StartCoroutine(missionSummary.FlyCubeIn(dialog));
	}
	
	public void _MissionRequestStart(MessageMissionRequestStart msg) {
		StartCoroutine(DisplaySummary(msg.mission, MissionSummaryDialog.Start));
	}
}
