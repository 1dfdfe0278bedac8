// Stand-in for the maker's web services: achievements reported to the server.
using System.Collections;
using UnityEngine;

public class EvvivanAchievements : MonoBehaviour
{
	public static EvvivanAchievements instance;
	
	public void Awake()
	{
		// Persists like Global: a later copy removes itself.
		if (instance)
		{
			Destroy(this.gameObject);
		}
		else
		{
			instance = this;
			transform.parent = null;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	// The server records each id once per player; line 1 tells whether it was new.
	public IEnumerator Did(int id)
	{
		EvvivanForm form = Evvivan.GetForm();
		form.AddField("achievement", id.ToString());
		yield return form.Submit("player_achievement");
		if (!form.OK())
			Debug.LogWarning("Achievement " + id + " failed: " + form.Error());
		else if (form.GetLines()[1] == "1")
			Debug.Log("Achievement earned: " + id);
	}
}
