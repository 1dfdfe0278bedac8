/*
 * Draws a mission dialog with Unity's immediate-mode GUI: a pre-mission window with goals,
 * description, hint and best scores, and a post-mission results window with score details and
 * switchable record lists. activeDialog picks what OnGUI draws. FadeIn sets it, the record toggles
 * change it, and FadeOut clears it. fade is the alpha for the whole dialog. FlyCubeIn shows the
 * GUI cube and then fades in. Kill sets closing, which stops FadeIn and blocks further button
 * actions, fades and hides the cube, then destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
[AddComponentMenu("GUI/Mission Summary")]
public class MissionSummary : MonoBehaviour {

	public Texture2D goalNormalIcon;
	public Texture2D goalExpertIcon;
	public Texture2D goalUnfinishedIcon;
	public Texture2D goalNormalIconLarge;
	public Texture2D goalExpertIconLarge;
	public Texture2D goalUnfinishedIconLarge;
	public Color missionIncompleteText;

	public Rect winPlacement = new Rect(275, 150, 450, 360);
	/// <summary>
	/// None draws nothing, Start draws StartWindow, and any other value (Results, Player, Daily,
	/// AllTime) draws EndWindow.
	/// </summary>
	private MissionSummaryDialog activeDialog = MissionSummaryDialog.None;
	public Mission mission;
	/// <summary>
	/// Alpha applied to GUI.color each pass. It moves by deltaTime*2, so it can land slightly past
	/// 1 or below 0: 0.98 plus 0.033 gives 1.013.
	/// </summary>
	private float fade = 0;
	private GUISkin activeSkin;
	private bool thisRunNormalComplete = false,thisRunExpertComplete = false;
	/// <summary>
	/// One slot each for Results, Player, Daily and AllTime. NavigationPane rebuilds them on every
	/// call.
	/// </summary>
	private bool[] navToggles = new bool[4];
	/// <summary>
	/// EndWindow draws this label before Top10Pane updates it, so the label shows the value set on
	/// the previous GUI pass.
	/// </summary>
	private string navName = string.Empty;
	private bool closing = false;

    public static MissionSummary instance;
    /// <summary>
    /// Only the first component registers as instance. A later one destroys its own GameObject.
    /// </summary>
    public void Awake() {
    	if (instance != null) {
            //remove the older game from the scene
            Debug.Log("Error, already an instance. There can be only one!",this);
            Destroy(this.gameObject);
            return;
        }
        instance = this;
    }

	public void Start () {
          activeSkin = GameLevel.instance.GetSkin();
          // A negative score sets neither flag. The comparisons are strict, so a score of exactly
          // goalNormal leaves the flag false, while GetIcon's >= still gives it the normal icon.
          if (mission.info.thisRecord.score >= 0) {
          	if (mission.info.thisRecord.score > mission.info.goalNormal) thisRunNormalComplete = true;
          	if (mission.info.thisRecord.score > mission.info.goalExpert) thisRunExpertComplete = true;
          }
	}
	
	public void OnGUI () {
		GUI.skin = activeSkin;
		// Scales winPlacement and every layout inside it through the shared GUI matrix.
		GUI.matrix = Global.instance.guiMatrix;
		
		Color c = GUI.color;
		c.a = fade;
		GUI.color = c;

		GUILayout.BeginArea(winPlacement);
		switch (activeDialog) {
		case MissionSummaryDialog.Start:
			StartWindow();
			break;
		case MissionSummaryDialog.None:
			break;
		default:
			EndWindow();
			break;
		}
		GUILayout.EndArea();
	}
	public void StartWindow () {
		GUILayout.Label(mission.info.name,"mainheading");
		GUILayout.BeginHorizontal();
		GUILayout.Label("Goal:","subheading");
		GUILayout.Space(5);
		GUILayout.BeginHorizontal();
		GUILayout.Label(goalExpertIcon,"goaltext");
		GUILayout.Label(mission.info.goalExpert.ToString("n0"),"pointgoals");
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(goalNormalIcon,"goaltext");
		GUILayout.Label(mission.info.goalNormal.ToString("n0"),"pointgoals");
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Label(mission.info.description);
		GUILayout.Label("Hint: "+mission.info.hint);
			
		GUILayout.Space(5);
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.Label("Personal Best:","subheading");
		ShowRecords(mission.info.scoresUser,false,5);
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		GUILayout.Label("Online Best:","subheading");
		ShowRecords(mission.info.scoresAllTime,true,5);
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		// The button is drawn before !closing is tested, so a click during closing is consumed but
		// starts no second Kill.
		if (GUILayout.Button("Close") && !closing) StartCoroutine(Kill());
		if (GUILayout.Button("Play Mission") && !closing) {
			mission.BeginMission();
			StartCoroutine(Kill());
		}
		GUILayout.EndHorizontal();
	}
	
	/// <summary>
	/// An empty array draws one "No scores!" row. Otherwise rows run from index 0 up to amount,
	/// capped by the array length: 3 records with amount 5 give 3 rows.
	/// </summary>
	private void ShowRecords (DataMissionScore[] scoresData, bool useName, int amount) {
		if (scoresData.Length == 0) {
			GUILayout.BeginHorizontal();
			GUILayout.Label(goalUnfinishedIcon,"goaltext");
			GUILayout.Label("No scores!");
			GUILayout.EndHorizontal();
		} else {
			for (int i=0;i<amount;i++) {
				if (i >= scoresData.Length) break;
				DataMissionScore data = scoresData[i];
				GUILayout.BeginHorizontal();
				GUILayout.Label(GetIcon(data.score),"icon");
				GUILayout.Label(data.score.ToString("n0"),"goaltext");
				if (useName) GUILayout.Label(data.userName);
				GUILayout.EndHorizontal();
			}
		}
	}
	
	public void EndWindow () {
		int thisRunScore = mission.info.thisRecord.score;
		GUILayout.BeginVertical();
		GUILayout.Label(mission.info.name,"mainheading");
		GUILayout.Label("Results:","subheading");
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.Label(thisRunScore.ToString("n0"),"endpoints");
		GUILayout.Label(Helpers.FloatToTimeString(mission.info.thisRecord.time),"endtime");
		GUILayout.EndVertical();
		GUILayout.Space(10);
		GUILayout.Label(GetLargeIcon(thisRunScore),"goaltext");
		GUILayout.Space(10);

		// desc gets exactly one of the messages below, because the three branches together cover
		// every score.
		string desc = null;

		// The thresholds are checked from lowest to highest, so each score gets exactly one
		// message. Scores at or above goalExpert are then compared with the player's best and the
		// all-time best at index 0 of each list, where the list has one.
		if (thisRunScore < mission.info.goalNormal) desc = string.Format("You need to score at least {0:#,0} points to pass this mission.  Try again!",mission.info.goalNormal);
		else if (thisRunScore < mission.info.goalExpert) desc = string.Format("Congrats!  You passed this mission.  Try to earn an expert medal by scoring at least {0:#,0}!",mission.info.goalExpert);
		else if (thisRunScore >= mission.info.goalExpert) {
			if (mission.info.scoresUser.Length > 0 && mission.info.scoresUser[0].score > thisRunScore) desc = string.Format("Congrats!  You beat the expert score!  Try to beat your all-time record of {0:#,0}!",mission.info.scoresUser[0].score);
			else if (mission.info.scoresAllTime.Length > 0 && mission.info.scoresAllTime[0].score > thisRunScore) desc = string.Format("Congrats!  That was your best score yet!  But can you beat {0}'s score of {1:#,0}?",mission.info.scoresAllTime[0].userName,mission.info.scoresAllTime[0].score);
			else desc = "Congrats!  That was the best score, ever.  You're #1 on the Internet!  Yay!";
		}
		GUILayout.Label(desc);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Space(13);

		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical(GUILayout.Width(270));
		GUILayout.Label("Score Details:","subheading");
		
		// label and values are parallel newline-separated columns, one line per row, so splitting
		// them keeps rows aligned. The trailing "\n" leaves an empty last entry in each column.
		string label = string.Empty;
		string values = string.Empty;

		label += "Today's Rank\n";
		values += string.Format("{0:#,0}\n",mission.info.thisRecord.rankToday);
		label += "All-Time Rank\n";
		values += string.Format("{0:#,0}\n",mission.info.thisRecord.rankAllTime);

		foreach (DataScoreDisplay eve in mission.info.thisRecord.GetEventsSorted()) {
			label += string.Format("{0}\n",eve.text);
			// checked makes an overflowing product throw instead of wrapping. Score 50, multiplier
			// 3 and possibleScore 200 give "+150 (50 / 200)". Multiplier 1 gives "+50 / 200". A
			// negative score gets no "+" and keeps its minus sign.
			string display = string.Format("{0}{1:#,0}",((eve.score >= 0)?"+":""),checked(eve.score*eve.multiplier));
			if (eve.possibleScore > 0 && eve.multiplier == 1) display += string.Format(" / {0:#,0}",eve.possibleScore);
			if (eve.possibleScore > 0 && eve.multiplier > 1) display += string.Format(" ({0:#,0} / {1:#,0})",eve.score,eve.possibleScore);
			values += display+"\n";
		}
		
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		foreach (string  l in label.Split('\n')) GUILayout.Label( l, "listprefix" );
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		foreach (string  l in values.Split('\n')) GUILayout.Label( l, "listvalue" );
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();

		GUILayout.BeginVertical(GUILayout.Width(230));
		GUILayout.BeginHorizontal();
		GUILayout.Label("Records:","subheading");
		NavigationPane();
		GUILayout.EndHorizontal();
		GUILayout.Label(navName,"recordsprefix",GUILayout.Width(240));
		Top10Pane();
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Retry") && !closing) {
			mission.TeleportBeginMission();
			StartCoroutine(Kill());
		}
		if (GUILayout.Button("Return to Game") && !closing) {
			CameraControl cam = Object.FindObjectOfType(typeof(CameraControl)) as CameraControl;
			cam.ShowHighlightQueue();
			// Runs on MissionManager so the coroutine keeps going after Kill destroys this object.
			MissionManager.instance.StartCoroutine(MissionManager.instance.CheckLevelAchievements());
			StartCoroutine(Kill());
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}

	/// <summary>
	/// Shows three toggles (AllTime, Daily, Player) and no toggle for Results. Clicking an active
	/// toggle switches it off, but activeDialog stays the same, so it is back on at the next pass.
	/// If several toggles are true, the last one checked (Player) sets activeDialog.
	/// </summary>
	public void NavigationPane () {
		//surrogate for a radio button
		for(int i=0;i<navToggles.Length;i++) navToggles[i] = false;
		switch (activeDialog) {
			case MissionSummaryDialog.Results:
				navToggles[0] = true;
				break;
			case MissionSummaryDialog.Player:
				navToggles[1] = true;
				break;
			case MissionSummaryDialog.Daily:
				navToggles[2] = true;
				break;
			case MissionSummaryDialog.AllTime:
				navToggles[3] = true;
				break;
		}
		// The assignment stores the toggle's new state before it is tested.
		if (navToggles[3] = GUILayout.Toggle(navToggles[3],new GUIContent(string.Empty,"Show Online (All-Time)"),"alltimetop10button")) {
			navToggles[0] = navToggles[1] = navToggles[2] = false;
			activeDialog = MissionSummaryDialog.AllTime;
		}
		if (navToggles[2] = GUILayout.Toggle(navToggles[2],new GUIContent(string.Empty,"Show Online (Today)"),"dailytop10button")) {
			navToggles[0] = navToggles[1] = navToggles[3] = false;
			activeDialog = MissionSummaryDialog.Daily;
		}
		if (navToggles[1] = GUILayout.Toggle(navToggles[1],new GUIContent(string.Empty,"Show My Scores"),"playertop10button")) {
			navToggles[0] = navToggles[2] = navToggles[3] = false;
			activeDialog = MissionSummaryDialog.Player;
		}
	}
	
	/// <summary>
	/// For Results or any other dialog, displayData stays null, nothing is drawn and navName keeps
	/// its last value.
	/// </summary>
	public void Top10Pane () {
		DataMissionScore[] displayData = null;
		switch (activeDialog) {
		case MissionSummaryDialog.Daily:
			displayData = mission.info.scoresDaily;
			navName = "Online (Today)";
			break;
		case MissionSummaryDialog.AllTime:
			displayData = mission.info.scoresAllTime;
			navName = "Online (All-Time)";
			break;
		case MissionSummaryDialog.Player:
			displayData = mission.info.scoresUser;
			navName = "Your Best";
			break;
		default:
			break;
		}
		if (displayData != null) ShowRecords(displayData,true,5);
		
	}
	
	/// <summary>
	/// Waits until the cube has finished showing, then emits, locks the level, and only then fades
	/// the dialog in.
	/// </summary>
	public IEnumerator FlyCubeIn (MissionSummaryDialog dlg) {
		yield return GUICube.instance.StartCoroutine(GUICube.instance.Show());
		GUICube.instance.dreamEmitter.Emit();
		GUICube.instance.deathEmitter.Emit();
		GameLevel.instance.LockOn();
		yield return StartCoroutine(FadeIn(dlg));
	}

	/// <summary>
	/// Runs FlyCubeIn in reverse: fade out, unlock, then hide the cube.
	/// </summary>
	public IEnumerator FlyCubeOut () {
		yield return StartCoroutine(FadeOut());
		GameLevel.instance.LockOff();
		yield return GUICube.instance.StartCoroutine(GUICube.instance.Hide());
	}
	
	public IEnumerator FadeIn (MissionSummaryDialog dlg) {
		// Set before the loop so the window is drawn from alpha 0 up. Going from 0 to 1 takes
		// about half a second.
		activeDialog = dlg;
		while (fade < 1 && !closing) {
			fade += Time.deltaTime*2;
			yield return null;
		}
	}

	//performs a fade out from all UI elements on screen
	public IEnumerator FadeOut () {
		while (fade > 0) {
			fade -= Time.deltaTime*2;
			yield return null;
		}
		// Cleared only after the alpha reaches zero, so the window stays visible while it fades.
		activeDialog = MissionSummaryDialog.None;
	}

	/// <summary>
	/// closing is set first so that FadeIn's loop exits and the buttons stop acting. The object is
	/// destroyed only after the cube is hidden.
	/// </summary>
	public IEnumerator Kill () {
		closing = true;
		yield return StartCoroutine(FlyCubeOut());
		CameraControl.instance.ShowHighlightQueue();
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// The expert goal is checked first, so a score that meets both goals gets the expert icon.
	/// With goalNormal 1000 and goalExpert 5000, a score of 3000 gets the normal icon and 999 gets
	/// the unfinished icon.
	/// </summary>
	private Texture2D GetIcon(int score) {
		if (score >= mission.info.goalExpert) return goalExpertIcon;
		else if (score >= mission.info.goalNormal) return goalNormalIcon;
		return goalUnfinishedIcon;
	}

	/// <summary>
	/// Uses the same thresholds as GetIcon, returning the large textures for the results window.
	/// </summary>
	private Texture2D GetLargeIcon(int score) {
		if (score >= mission.info.goalExpert) return goalExpertIconLarge;
		else if (score >= mission.info.goalNormal) return goalNormalIconLarge;
		return goalUnfinishedIconLarge;
	}
}
