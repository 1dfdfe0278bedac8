/*
 * Title screen that waits for the game level to stream in and shows load progress on the play
 * button. It switches the background between the title, credits and how-to-play screens, and shows
 * log-in controls based on profile and build. The first Start also begins a new Evvivan game
 * session.
 */
using UnityEngine;

[System.Serializable]
public class SceneTitle : MonoBehaviour {
	public GUISkin titleSkin;
	public float buttonHeight;
	public int gameLevelIndex; //level to start
	
	public GUITexture background;
	public Texture2D backgroundTitle;
	public Texture2D backgroundCredits;
	public Texture2D backgroundHowToPlay;
	
	private bool showCredits;
	private bool levelLoaded;
	private string playGameString;
	
	
	private bool isFirstLoad;
	
	public SceneTitle() {
		this.gameLevelIndex = 1;
		this.showCredits = false;
		this.levelLoaded = false;
		this.playGameString = "Loading...";
		this.isFirstLoad = true;
	}
	
	/// <summary>
	/// Starts a new game session through Evvivan the first time this instance starts.
	/// </summary>
	public void Start() {
		if( isFirstLoad ) {
			Evvivan.instance.StartCoroutine( Evvivan.instance.NewGame() );
		}
		isFirstLoad = false;
	}
	
	public void Update() {
		if( Application.CanStreamedLevelBeLoaded( gameLevelIndex ) ) {
			playGameString = "Play Game";
			levelLoaded = true;
		}
		else {
			// A progress of 0.4567 is formatted as "45.67%", which gives "Loading...45.67%".
			string percent = string.Format("{0:0.00}", Application.GetStreamProgressForLevel( gameLevelIndex ) * 100) + "%";
			playGameString = "Loading..." + percent;
			levelLoaded = false;
		}
	}
	
	public void OnGUI() {
		//debug
		GUI.contentColor = Color.black;
		// This label is drawn before GUI.matrix and the rotation are set, so it stays unscaled and
		// upright.
		GUILayout.Label( "Version: " + Global.use.gameVersion + ", Score ID: " + Evvivan.instance.versionID );
		GUI.contentColor = Color.white;

		GUI.matrix = Global.instance.guiMatrix;
		GUI.skin = titleSkin;
		
		// Every later control is rotated -6.8 degrees around (350, 790) in the scaled GUI space.
		GUIUtility.RotateAroundPivot( -6.8f, new Vector2( 250 + 100, 730 + 60 ) );
		
		// showCredits covers both the credits and how-to-play screens. Only the background texture
		// tells them apart, and both return through the same button.
		if( showCredits ) {
			if( GUI.Button( new Rect(435, 615, 300, 50 ), "Back to Title" ) ) {
				showCredits = false;
				background.texture = backgroundTitle;
			}
		}
		else {
			if( GUI.Button( new Rect(250, 460, 250, 70 ), playGameString ) ) {
				// The load check is repeated at click time, so clicking while loading does
				// nothing.
				if(Application.CanStreamedLevelBeLoaded(gameLevelIndex)) {
					// The title component is disabled before handing off to the animatic flow.
					enabled = false;
					GlobalGame.use.FlowAnimatic();
				}
			}
			if( Evvivan.instance.profile.online ) {
				if( GUI.Button( new Rect(275, 530, 200, 50 ), "Change User" ) ) {
					Global.instance.FlowLogin( true );
				}
				GUI.Label( new Rect(230, 535+92, 800, 50 ), "Playing As: " + Evvivan.instance.profile.name, GlobalGUI.instance.styleLabelCentered );
			}
			else {
				// Offline players see a log-in option only on the Evvivan build; other builds show
				// nothing here.
				if( Global.use.build == EnumBuildTarget.Evvivan ) {
					if( GUI.Button( new Rect(225, 610, 200, 50 ), "Log In" ) ) {
						Global.instance.FlowLogin( true );
					}
					GUI.Label( new Rect(200, 610+17, 800, 50 ), "Not Logged In", GlobalGUI.instance.styleLabelCentered );
				}
			}
			if( GUI.Button( new Rect( 755-92, 460, 250, 70 ), "How to Play" ) ) {
				showCredits = true;
				background.texture = backgroundHowToPlay;
			}
			if( GUI.Button( new Rect( 780-92, 530, 200, 50 ), "Credits" ) ) {
				showCredits = true;
				background.texture = backgroundCredits;
			}
		}
	}
}
