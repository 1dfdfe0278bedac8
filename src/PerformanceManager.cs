/*
 * Chooses camera far-clip distances and visual effects to suit the graphics card and the measured
 * frame rate. Awake flags unsupported or known-slow cards. Init, run at Start and after each level
 * load, applies minimum settings on slow hardware, makes the active dimension's camera primary and
 * starts a periodic loop. When autoChangeSettings is on, the loop steps quality down or up one
 * notch at a time. A dimension change swaps which camera gets the primary distance.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Managers/Performance Manager")]
public class PerformanceManager : MonoBehaviour {
	public bool autoChangeSettings = false;
	
	public float targetFrameRate = 20f;
	public float targetFrameRateEpsilon = 5f;

	public bool disableBlur = false;
	
	public int maxPrimaryFarClip = 1000;
	public int minPrimaryFarClip = 500;
	
	public int maxSecondaryFarClip = 500;
	public int minSecondaryFarClip = 200;
	
	public float updateGraphicsTimeStep = 5f;
	
	public Shader hardwareTestShader;
	public int minimumVideoMemory = 60;
	
	private int primaryFarClip;
	private int secondaryFarClip;
	private Camera primaryCam;
	private Camera secondaryCam;
	private bool blurDisabled = false;
	private bool apatosaurusShaderDisabled = false;
	private int loops = 0;
	
	[HideInInspector]
	public bool hardwareTestFailed = false;
	[HideInInspector]
	public bool verySlowHardware = false;
	
	public static PerformanceManager instance;
	
	// this is a big gruesome mess of entries that WE DO NOT LIKE
	// it's intended to autodetect slow-performance cards
	private string[] slowNvidiaCards = new string[]{
		"asus v9520",
		"asus v9560",
		"geforce fx 51",
		"geforce fx 52",
		"geforce fx 55",
		"geforce fx 56",
		"geforce fx 57",
		"geforce fx go",
		"geforce pcx 53",
		"geforce pcx 57",
		"nv34map"
	};
	
	/// <summary>
	/// Card names are lowercased and matched as substrings; these Intel entries keep their leading
	/// space, so a match needs a space before the model text.
	/// </summary>
	private string[] slowIntelCards = new string[]{
		" 915",
		" 945",
		" 965",
		" broadwater",
		" gma 900",
		" gma 950",
		" gma x3100",
		" 82915",
		" 82945",
		" 946g",
		" g33/",
		" g965",
		" q35 ",
		" q965/"
	};
	
	public void Awake() {
		// A duplicate destroys itself and leaves instance to the first manager.
		if(instance) {
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		// Runs once, for the first manager only, so its result holds across level loads.
		CheckHardware();
	}
	
	public void Start() {
		Init ();
	}
	
	public System.Collections.IEnumerator OnLevelWasLoaded() {
		yield return null;
		Init ();
	}
	
	private void Init() {
		// Scenes without a GameLevel get no settings and no loop.
		if(!GameLevel.instance) return;
		if(verySlowHardware) {
			primaryFarClip = minPrimaryFarClip;
			secondaryFarClip = minSecondaryFarClip;
			// Slow hardware also forces disableBlur, which the blur step below applies and
			// FrameRateHigh never undoes.
			disableBlur = true;
			RGBCam.instance.disableEdgeDetection = true;
			foreach(object o in FindObjectsOfType(typeof(KillOnSlowHardware)))
				if(!((KillOnSlowHardware)o).disableKill) Destroy(((KillOnSlowHardware)o).gameObject);
		} else {
			primaryFarClip = maxPrimaryFarClip;
			secondaryFarClip = maxSecondaryFarClip;
		}
		
		if(GameLevel.instance.activeDimension == Dimensions.red) {
			primaryCam = RedCam.instance.camC;
			secondaryCam = BlueCam.instance.camC;
		} else {
			primaryCam = BlueCam.instance.camC;
			secondaryCam = RedCam.instance.camC;
		}
		Messenger.instance.Listen("dimension", this);
		
		if(disableBlur) {
			blurDisabled = true;
			DreamOverlay.instance.disableDreamOverlay = true;
		}
		
		// Bumping loops first makes any loop started by an earlier Init exit at its next check.
		StartCoroutine(GraphicsUpdateLoop(++loops));
	}
	
	private void CheckHardware() {
		// first, check if everything is supported
		if(!hardwareTestShader.isSupported || !SystemInfo.supportsRenderTextures ||
		   !SystemInfo.supportsImageEffects || SystemInfo.graphicsMemorySize < minimumVideoMemory
		) {
			hardwareTestFailed = true;
			Debug.LogWarning("Graphics Card Not Supported!");
			return;
		}
		
		// next, look for weak hardware					
		string cardName = SystemInfo.graphicsDeviceName.ToLower();
		string cardVendor = SystemInfo.graphicsDeviceVendor.ToLower();
		
		if(cardVendor.Contains("intel")) {
			if(Helpers.StringContainsAny(cardName, slowIntelCards)) {
				Debug.Log ("Slow Intel Card Detected");
				verySlowHardware = true; // crappy intel card
			}
		}
		
		if(cardVendor.Contains("nvidia")) {
			if(Helpers.StringContainsAny(cardName, slowNvidiaCards)) {
				Debug.Log ("Slow nVidia Card Detected");
				verySlowHardware = true; // crappy card, possibly
			}
		}
		
		
	}
	
	/// <summary>
	/// The primary distance follows the new dimension's camera, matching how Init made the active
	/// dimension's camera primary.
	/// </summary>
	public void _DimensionChange(MessageDimensionChange msg) {
		var c = primaryCam;
		primaryCam = secondaryCam;
		secondaryCam = c;
		UpdateFarClips();
	}
	
	// Each level load starts a new loop, which ends the one before.
	IEnumerator GraphicsUpdateLoop(int loop) {
		// With targetFrameRate 20 and epsilon 5, fps under 15 lowers quality and fps over 25
		// raises it; values from 15 to 25 leave it unchanged. The check repeats every
		// updateGraphicsTimeStep seconds.
		while(loop == loops) {
			if(autoChangeSettings) {
				if(FPS.instance.fps < targetFrameRate - targetFrameRateEpsilon)
					FrameRateLow();
				else if(FPS.instance.fps > targetFrameRate + targetFrameRateEpsilon)
					FrameRateHigh();
				
			}
			UpdateFarClips();
			yield return new WaitForSeconds(updateGraphicsTimeStep);
		}
	}
	
	/// <summary>
	/// Drops one step per call, in order: secondary far clip by 50 down to its minimum, then
	/// primary, then the bronto's second camera material to uglyMaterial, then the dream overlay
	/// off.
	/// </summary>
	private void FrameRateLow() {
		if(secondaryFarClip > minSecondaryFarClip)
			secondaryFarClip -= 50;
		else if(primaryFarClip > minPrimaryFarClip)
			primaryFarClip -= 50;
		else if(!apatosaurusShaderDisabled) {
			apatosaurusShaderDisabled = true;
			GameLevel.instance.bronto.dreamRenderer.cameraMaterialPairs[1].material = GameLevel.instance.uglyMaterial;
		} else if(!blurDisabled) {
			blurDisabled = true;
			DreamOverlay.instance.disableDreamOverlay = true;
		}
	}
	
	/// <summary>
	/// Recovers in a different order: primary far clip first, then secondary, then the dream
	/// overlay unless disableBlur is set, then prettyMaterial last.
	/// </summary>
	private void FrameRateHigh() {
		if(primaryFarClip < maxPrimaryFarClip)
			primaryFarClip += 50;
		else if(secondaryFarClip < maxSecondaryFarClip)
			secondaryFarClip += 50;
		else if(blurDisabled && ! disableBlur) {
			blurDisabled = false;
			DreamOverlay.instance.disableDreamOverlay = false;
		} else if(apatosaurusShaderDisabled) {
			apatosaurusShaderDisabled = false;
			GameLevel.instance.bronto.dreamRenderer.cameraMaterialPairs[1].material = GameLevel.instance.prettyMaterial;
		}
	}
	
	private void UpdateFarClips() {
		primaryCam.farClipPlane = primaryFarClip;
		secondaryCam.farClipPlane = secondaryFarClip;
	}
}
