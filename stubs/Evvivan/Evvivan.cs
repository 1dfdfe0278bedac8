// Stand-in for the maker's web services client: the signed-in profile, forms to the server, new games.
using System.Collections;
using UnityEngine;

public class Evvivan : MonoBehaviour
{
	public static Evvivan instance;
	
	public EvvivanProfile profile;
	public string gameLogID = string.Empty;
	public int versionID = 1;
	public bool isWebPlayer = false;
	
	// The server stand-in, in-process, kept with the persistent services.
	internal EvvivanServer server;
	// The guest's profile, kept for the run across sign-outs.
	private EvvivanProfile guest;
	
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
			server = new EvvivanServer();
			guest = new EvvivanProfile("Guest");
			profile = guest;
			transform.parent = null;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public static EvvivanForm GetForm()
	{
		return new EvvivanForm();
	}
	
	public void SignOut()
	{
		profile = new EvvivanProfile(string.Empty);
		Debug.Log("Signed out");
	}
	
	public void SignInGuest()
	{
		profile = guest;
		Debug.Log("Signed in as " + profile.name);
	}
	
	// Asks the server for a new game log.
	public IEnumerator NewGame()
	{
		EvvivanForm form = GetForm();
		form.AddField("version", versionID.ToString());
		yield return form.Submit("player_new_game");
		if (form.OK())
			gameLogID = form.GetLines()[1];
		else
			Debug.LogWarning("New game failed: " + form.Error());
	}
	
	// The listeners write their values into the profile when the message reaches them.
	public void SaveProfile()
	{
		new MessageBlurstSaveProfile(profile);
	}
}
