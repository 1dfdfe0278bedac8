using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton that keeps game and level score totals, combo timers and description and bonus lookups
/// across scene loads.
/// </summary>
[System.Serializable]
[AddComponentMenu("Library/Scoring/Score Keeper")]
public class ScoreKeeper : MonoBehaviour
{
	public bool debug = false;
	/// <summary>
	/// Event points are rounded down to a multiple of this; zero turns rounding off.
	/// </summary>
	public int normalize = 50;
	
	// Combos
	public ScoreDisplayFormat defaultFormat = ScoreDisplayFormat.Default;
	/// <summary>
	/// Each entry is keyed by its type in Awake, so a later entry with the same type replaces an
	/// earlier one.
	/// </summary>
	public ScoreCombo[] combos = new ScoreCombo[] { new ScoreCombo() };
	
	// Descriptions
	public ScoreText[] descriptions;
	private Hashtable descriptionsLookup = new Hashtable();
	
	// Bonuses
	public DataScoreBonus[] bonuses;
	private Hashtable bonusesLookup = new Hashtable();
	
	// Main Data
	[HideInInspector]
	public DataScores scoresGame;
	[HideInInspector]
	public DataScores scoresLevel;
	
	// Lookups
	private Hashtable comboLookup = new Hashtable();
	
	// External
	[HideInInspector]
	public GameObject manager;
	
	// Ids
	[HideInInspector]
	public string levelID = string.Empty;
	
	// Singleton
	public static ScoreKeeper instance;
	public void Awake()
	{
		// A second copy destroys its whole GameObject, so the first instance's lookups and totals
		// are the ones that stay.
		if(instance)
			Destroy(gameObject);
		else
		{
			// Must run before any level load, or the singleton and its totals go with the scene.
			DontDestroyOnLoad(this);
			instance = this;
			
			// Build Lookup
			foreach(ScoreCombo combo in combos)
				comboLookup[combo.type] = combo;
			
			// Build Lookup
			foreach(ScoreText description in descriptions)
				descriptionsLookup[description.type + "-" + description.variant] = description;
			
			// Build Lookup
			foreach(DataScoreBonus bonus in bonuses)
			{
				// Each bonus also gets a description under "bonus-<name>", which overwrites any
				// entry in descriptions with that key.
				bonusesLookup[bonus.name] = bonus;
				
				// Cast name and such
				ScoreText scoreText = new ScoreText();
				scoreText.type = "bonus";
				scoreText.variant = bonus.name;
				scoreText.description = bonus.display;
				scoreText.extra = bonus.description;
				
				// Add it too
				descriptionsLookup["bonus-" + bonus.name] = scoreText;
			}
			
			// New game
			NewGame();
		}
	}
	
	// Listeners
	public void Start()
	{
		Messenger.use.Listen("game", this);
	}
	
	// New Game
	public void NewGame()
	{
		// New Totals
		scoresGame = new DataScores(this);

		// Level
		NewLevel();
	}
	
	// New Level
	public void NewLevel()
	{
		// New Data
		scoresLevel = new DataScores(this);
		
		// Reset Every Combo
		foreach(ScoreCombo combo in combos)
		{
			combo.currentCombo = 0;
			combo.currentTime = 0;
		}
	}
	
	// Get Combo Data
	public object GetCombo(string type)
	{
		return comboLookup[type];
	}
	
	// Get description (SHORTHAND - variant and type are the same)
	public string GetDescription(string type)
	{ return GetDescription(type, string.Empty); }
	
	// Get description
	public string GetDescription(string type, string variant)
	{
		// Attempt to grab full description
		ScoreText desc = (ScoreText)descriptionsLookup[type + "-" + variant];
		// With no entry, the variant is capitalised and shown, or the type when the variant is
		// empty.
		if(desc != null)
			return desc.description;
		else
			return Helpers.Capitalize(variant == string.Empty ? type : variant);
	}
	
	// Get description
	public string GetExtraText(string type)
	{ return GetExtraText(type, string.Empty); }
	
	// Get description
	public string GetExtraText(string type, string variant)
	{
		// Attempt to grab full description
		ScoreText desc = (ScoreText)descriptionsLookup[type + "-" + variant];
		if(desc != null)
			return desc.extra;
		else
			return string.Empty;
	}
	
	// Score Event (SHORTHAND with optional position)
	public DataScoreEvent ScoreEvent(string type, string variant, int points)
	{ return ScoreEvent(type, variant, points, Vector3.zero); }
	
	// Score Event
	public DataScoreEvent ScoreEvent(string type, string variant, int points, Vector3 position)
	{
		// Do the combo
		ScoreCombo combo = null;
		// A missing key in a Hashtable returns null, so unknown types score without a combo or a
		// magnifier.
		if(comboLookup[type] != null)
		{
			// Setup target
			combo = (ScoreCombo)comboLookup[type];
			combo.currentCombo++;

			// Apply the time
			float t = combo.GetTimeIncrease();
			combo.AddTime(t);
			// A share of this combo's added time goes to every other running combo, scaled by that
			// combo's influencedByOthers.
			float sharedTime = t * combo.influenceOthers;
			
			// Apply to others
			for(int ci = 0; ci < combos.Length; ci++)
			{
				if(combos[ci] == combo)
					continue;
				
				// Idle combos (count zero) are left alone, so a single event cannot start them.
				if(combos[ci].currentCombo > 0)
					combos[ci].AddTime(sharedTime * combos[ci].influencedByOthers);
			}
			
			// First get my Magnifiers (same consecutive combos)
			float magnifier = combo.GetMagnifierSame();
			
			// Then apply other combo magnifiers
			for(int ci = 0; ci < combos.Length; ci++)
			{
				if(combos[ci] == combo)
					continue;
				
				// Only running combos raise the magnifier; the sum is then raised to magnifierPow,
				// so a value below 1 cuts points.
				if(combos[ci].currentCombo > 0)
					magnifier += combos[ci].GetMagnifierToOthers() * combo.GetMagnifierFromOthers();
			}
			
			// Then cap it with the magnifierPow
			magnifier = Mathf.Pow(magnifier, combo.magnifierPow);

			// Now apply to my score
			points = (int)(points * magnifier);
		}
		else
			if(type != "bonus")
				Debug.LogWarning(string.Format("Tried to score an unknown combo type: '{0}'", type));
		
		// Normalize
		if(normalize != 0)
		{
			// Integer division then multiplication floors to the step, e.g. 175 with 50 gives 150;
			// anything below 50 becomes 0.
			points /= normalize;
			points *= normalize;
		}
		
		// Create
		int comboAmount = combo == null ? 0 : combo.currentCombo;
		// The same event object goes to the game, the level and the combo logs, so a change to it
		// shows in all three.
		DataScoreEvent evt = new DataScoreEvent(type, variant, points, comboAmount, position, scoresLevel.time, scoresGame.time, levelID);
		scoresGame.AddEvent(evt);
		scoresLevel.AddEvent(evt);
		
		// Add me too
		if(combo != null)
			combo.AddEvent(evt);
		
		// Return
		return evt;
	}
	
	// Get Bonuses
	public DataScoreEvent Bonus(string name)
	{
		// Debug
		if(Global.instance.debug)
			Debug.Log("Scoring Bonus: " + name);
		
		// Attempt to get
		DataScoreBonus bonus = (DataScoreBonus)bonusesLookup[name];
		
		// Error?
		if(bonus == null)
		{
			// Returns null, so callers must check the result.
			Debug.LogWarning("No bonus found: " + name);
			return null;
		}
		
		// Go
		return Bonus(name, bonus.points);
	}
	
	// Get Bonuses
	public DataScoreEvent Bonus(string name, int points)
	{
		// Nope
		if(bonusesLookup[name] == null)
			Debug.LogWarning("Scoring an unknown bonus: " + name);
		
		// Apply to totals
		DataScoreEvent evt = ScoreEvent("bonus", name, points, Vector3.zero);
		
		// Done
		return evt;
	}
	
	// Update
	public void Update()
	{
		// Update game and level score time
		scoresLevel.time += Time.deltaTime;
		// Both clocks run on scaled time, so pausing with timeScale stops them.
		scoresGame.time += Time.deltaTime;
		
		// Look at combos
		foreach(ScoreCombo combo in combos)
		{
			float lastTime = combo.currentTime;
			combo.currentTime -= Time.deltaTime;
			// Clamped at zero so the just-ended check below fires only once per combo.
			if(combo.currentTime < 0)
				combo.currentTime = 0;
			
			// Just ended?
			if(!Mathf.Approximately(lastTime, 0) && Mathf.Approximately(combo.currentTime, 0))
			{
				// Notify the manager
				if(manager)
					manager.SendMessage("Score_ComboDone", combo, SendMessageOptions.DontRequireReceiver);
				
				// Reset
				combo.Reset();
			}
		}
		
		// Debug
		if(debug)
			ShowDebug();
	}
	
	// Level Log
	public void SendLevelLog()
	{
		// Holds it
		string scoreLog = string.Empty;
		// Each event is followed by '|', so the log ends with a trailing separator and is empty
		// when there are no events.
		foreach(DataScoreEvent evt in scoresLevel.scoreEvents)
			scoreLog += evt.ToString() + "|";
		
		// New Form
		EvvivanForm form = Evvivan.GetForm();
		// Uploads the current level's events only; call before NewLevel replaces scoresLevel.
		form.AddField("gamelogid", Evvivan.instance.gameLogID);
		form.AddField("scorelog", scoreLog);
		form.Submit("player_game_log");
	}
	
	// Show Debug
	public void ShowDebug()
	{
		// Status
		if(!Global.instance.debug)
			return;
		
		// Status
		DebugWatch.Begin("ScoreKeeper");
		DebugWatch.Add("Score Game", scoresGame.total);
		DebugWatch.Add("Score Level", scoresLevel.total);
		foreach(ScoreCombo combo in combos)
			combo.ShowDebug();
		DebugWatch.End();
		
		// Show them
		scoresGame.ShowDebug("ScoreKeeper Game");
		scoresLevel.ShowDebug("ScoreKeeper Level");
	}
	
	// New Game
	public void _NewGame(MessageNewGame msg)
	{
		NewGame();
	}
	
	// New Level
	public void _NewLevel(MessageNewLevel msg)
	{
		NewLevel();
	}
}
