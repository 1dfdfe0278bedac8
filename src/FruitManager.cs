/// <summary>
/// Tracks which fruits under this object are collected. It loads and saves them as a string of '0'
/// and '1' characters, indexed by each fruit's id, under a key per hub. Start gathers the fruits,
/// applies the saved string, and grants the hub's achievement if all are already collected.
/// CollectItem shows a progress overlay and grants the achievement when the last fruit is taken. A
/// profile save message writes the current string back.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Gameplay Logic/Collectibles/Fruit Manager")]
public class FruitManager : UnityEngine.MonoBehaviour
{
	private Collectible[] fruits;
	private string key;
	
	public static FruitManager instance;
	
	public void Awake()
	{
		// A second instance only logs a message and then replaces the first.
		if (instance != null) // make sure we haven't already been made
			UnityEngine.Debug.Log("Error:  Already an instance of a manager. There can be only one.");
		instance = this;
	}
	
	public void Start()
	{
		// localize our fruits so they're easier to get at
		UnityEngine.Component[] c = this.GetComponentsInChildren(typeof(Collectible));
		fruits = new Collectible[c.Length];
		for (int i = 0; i < c.Length; i++)
			fruits[i] = (Collectible)c[i];
		
		// and figure out our key
		key = "fruit-" + GlobalGame.use.currentHub.databaseID;
		
		// do the savey bit
		GetCollectedFruits(Evvivan.instance.profile.GetString(key, "0000000000000000000000000"));
		Messenger.instance.Listen("blurst", this);
		
		// check achievements
		int collected = CountCollected();
		// Hubs 1 to 4 map to achievements 21 to 24, and other hubs grant nothing. Checking here as
		// well covers fruit already collected in a saved profile.
		if (collected == fruits.Length)
		{
			if (GlobalGame.use.currentHub.databaseID == 1)
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(21));
			if (GlobalGame.use.currentHub.databaseID == 2)
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(22));
			if (GlobalGame.use.currentHub.databaseID == 3)
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(23));
			if (GlobalGame.use.currentHub.databaseID == 4)
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(24));
		}
	}
	
	public void _BlurstSaveProfile(MessageBlurstSaveProfile msg)
	{
		msg.profile.SetString(key, SaveCollectedFruits());
	}
	
	public void GetCollectedFruits(string fruitString)
	{
		// Ids at or past the end of the string stay uncollected. Fruits already collected are
		// hidden.
		foreach (Collectible c in fruits)
		{
			// only mark ones that are activated
			if (c.id < fruitString.Length && fruitString[c.id] == '1')
			{
				c.collected = true;
				c.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public string SaveCollectedFruits()
	{
		// Ids must run from 0 to fruits.Length - 1 with no repeats: a larger id throws and a gap
		// leaves a slot unset. With ids 0, 1, 2 and only 0 and 2 collected, the result is "101".
		char[] fruitStringChar = new char[fruits.Length];
		foreach (Collectible c in fruits)
		{
			if (c.collected)
				fruitStringChar[c.id] = '1';
			else
				fruitStringChar[c.id] = '0';
		}
		return new string(fruitStringChar);
	}
	
	public System.Collections.IEnumerator CollectItem(Collectible collectible)
	{
		Evvivan.instance.SaveProfile();
		
		// show how many items I've collected //
		TextOverlay overlay = (TextOverlay)UnityEngine.Object.Instantiate(GlobalGame.use.prefabTextOverlay);
		// Collect sets the flag before sending its message, so this count includes the new fruit.
		int collected = CountCollected();
		if (collected == fruits.Length) // if you got all of them
		{
			overlay.overlayText = "All Fruits Collected!";
			// newb achievement
			if (GlobalGame.use.currentHub.databaseID == 1)
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(21));
			if (GlobalGame.use.currentHub.databaseID == 2)
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(22));
			if (GlobalGame.use.currentHub.databaseID == 3)
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(23));
			if (GlobalGame.use.currentHub.databaseID == 4)
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(24));

		}
		else // otherwise show generic updates
			overlay.overlayText = string.Format("Fruit {0}/{1}", collected, fruits.Length);
		
		// fade them
		yield return new UnityEngine.WaitForSeconds(1);
		// The overlay stays for one second, then fades and destroys itself.
		overlay.StartCoroutine(overlay.FadeAndDestroy());
		
		yield break;
	}
	
	public int CountRemaining()
	{
		int count = 0;
		foreach (Collectible c in fruits)
			if (!c.collected)
				count++;
		
		return count;
	}
	
	public int CountCollected()
	{
		// For 10 fruits with 3 uncollected, this gives 7.
		return fruits.Length - CountRemaining();
	}
}
