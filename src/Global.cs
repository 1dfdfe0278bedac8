//
// Global.cs
//

using UnityEngine;
using System.Collections;

// Persists between scenes, a whole bunch of services

[System.Serializable]
[AddComponentMenu("Global/Global")]
public class Global : MonoBehaviour 
{
	/// <summary>
	/// Keeps one object alive across scene loads to stream levels, track load progress, scale the
	/// GUI to screen width and measure frame time that ignores timeScale. Awake keeps the first
	/// instance and destroys the GameObject of any later copy. The Flow methods stream a named
	/// scene, or, when the name is empty, hand off by SendMessage to a handler on the same
	/// GameObject.
	/// </summary>
	public string gameVersion = "1.0";
	public string gameName = "SomeGame";
	
	public EnumBuildTarget build	= EnumBuildTarget.Evvivan;
	
	public bool debug;
	
	public bool muteSound;
	public bool muteMusic;
	
	//Prefabs
	public GUISkin defaultSkin;


	[HideInInspector]
	public Matrix4x4 guiMatrix;
	
	[HideInInspector]
	public float levelLoadProgress = 0;
	
	public string levelLogin = "Login";
	public string levelTitle = "Title";
	public string levelGame = "Game";

	public static float realDeltaTime = 0.0f;
	private float lastTime = 0.0f;

	public static Global instance;
	public static Global use;
	
	// Use this for initialization
	public void Start () 
	{
		StartCoroutine(CalculateGUIScale());
	}
	
	public IEnumerator CalculateGUIScale() 
	{
		float guiScale = 0;
		
		while (true) {
			// Setup GUI scale
			guiScale = Screen.width / 1000.0f;
			// GUI is laid out for a width of 1000 units: a 1920-pixel screen gives a scale of
			// 1.92.
			guiMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(guiScale, guiScale, 1.0f));
			
			// Recalculate once per second in case the resolution changes.
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	public void Awake() 
	{
		if (instance) 
		{		
			Destroy(this.gameObject);
		} 
		else 
		{
			instance = this;
			use = this;
			
			// DontDestroyOnLoad applies to root objects, so the object is detached first.
			transform.parent = null;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	#region Flow
	
	public IEnumerator StreamLevel(int id) 
	{
		// Polls each frame, publishing 0 to 1 progress, and resets progress to 0 before loading.
		while (!Application.CanStreamedLevelBeLoaded(id)) 
		{
			levelLoadProgress = Application.GetStreamProgressForLevel(id);
			yield return 0;
		}
		
		levelLoadProgress = 0.0f;
		
		Application.LoadLevel(id);
	}
	
	public IEnumerator StreamLevel(string id) 
	{
		while (!Application.CanStreamedLevelBeLoaded(id)) 
		{
			levelLoadProgress = Application.GetStreamProgressForLevel(id);
			yield return 0;
		}
		
		levelLoadProgress = 0.0f;
		
		Application.LoadLevel(id);
	}
	
	// Always give appropriate resources to these load methods when you
	// call them.  Accepts strings or ints.
	
	public void FlowLogin(bool logout) 
	{
		EvvivanLogin.forceLogout = logout;
		StartCoroutine(StreamLevel(levelLogin));
	}
	
	public void FlowTitle() 
	{
		if (levelTitle ==  string.Empty) 
		{
			// SendMessage reaches any component on this GameObject with that method, such as
			// GlobalGame's _FlowTitle.
			this.gameObject.SendMessage("_FlowTitle");
		} 
		else 
		{
			StartCoroutine(StreamLevel(levelTitle));
		}
	}
	
	public void FlowGame() 
	{
		if (levelGame ==  string.Empty) 
		{
			this.gameObject.SendMessage("_FlowGame");
		} 
		else 
		{
			StartCoroutine(StreamLevel(levelGame));
		}
	}
	
	#endregion
	
	#region Main
	
	// Update is called once per frame
	public void Update () 
	{	
		// Real time ignores Time.timeScale, so WaitForRealSeconds keeps counting while the game is
		// paused at timeScale 0; on the first frame this equals time since startup.
		realDeltaTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		
		DebugKeys();
	}
	
	void DebugKeys() 
	{
		if (Application.isEditor && Input.GetKeyDown("e")) 
		{
			debug = !debug;
		}
		
		if (!debug) return;
		// "[1]" is Unity's name for keypad 1.
		if (Input.GetKeyDown("[1]")) Evvivan.instance.profile.DebugPrint();
	}

	public IEnumerator WaitForRealSeconds(float time) 
	{
		var elapsed = 0.0f;
			
		while (elapsed < time) 
		{
			elapsed += Global.realDeltaTime;
			yield return null;
		}
		
		yield break;
	}
	
	public void OnLevelWasLoaded(int id) 
	{
		// Every newly loaded level starts at normal speed.
		Time.timeScale = 1.0f;
	}
	
	#endregion
	
}
