//
// GameLevel.cs
//

using UnityEngine;
using System.Collections;

// Per-level manager: spawns the bronto and drives dimension colours

[System.Serializable]
[AddComponentMenu("Managers/GameLevel")]
public class GameLevel : MonoBehaviour 
{
	/// <summary>
	/// Runs one level: once missions finish loading, it spawns the bronto with its animation rig
	/// and shadow, then keeps shared materials coloured for the active dimension. Dimension,
	/// mission and bronto messages drive it. A dimension change lerps each RGB material toward that
	/// dimension's colours. A stun pulls colours part way toward the other dimension and freezes a
	/// camera's follow, then eases both back. Other code reaches it through the static instance,
	/// and LockOn/LockOff share one count so nested callers produce a single player lock.
	/// </summary>
	[HideInInspector]
	public Bronto bronto;
	[HideInInspector]
	public BrontoAnimator brontoAnimator;
	[HideInInspector]
	public Mission activeMission;
	
	public Dimensions activeDimension = Dimensions.red;
	public float transitionDuration = 0.5f;
	
	//Prefabs
	public Bronto brontoPrefab;
	public BrontoAnimator brontoAnimationPrefab;
	public MimicTransform brontoShadowPrefab;
	public GameObject allosaurusAnimationPrefab;
	public GameObject allosaurusRagdollPrefab;
	public GameObject ammoniteAnimationPrefab;
	public GameObject ammoniteRagdollPrefab;
	
	//Materials
	public Material expertBlip;
	public Material normalBlip;
	public Material nottriedBlip;
	public Material allRed;
	public Material allBlue;
	public Material solidColor;
	public Material RGBObjectShared;
	public Material RGBObjectDream;
	public Material RGBObjectDeath;
	public Material RGBParticle;
	public Material prettyMaterial;
	public Material uglyMaterial;
	
	public MissionScoreDisplay missionGUIBar;
	public float fallOffset = 0.5f;
	public GUISkin dreamSkin;
	public GUISkin deadSkin;
	public float popupDistance = 50;
	public Platform platformTrigger;
	public Ring ring;
	public MissionFlowTrigger startTrigger;
	public MissionFlowTrigger endTrigger;
	public MissionGUI prefabMissionGUI;
	
	/// <summary>
	/// Number of LockOn calls not yet matched by LockOff.
	/// </summary>
	private int lockedCount;
	
	[HideInInspector]
	public bool isLocked = false;
	
	public Camera[] cameras;
	
	public static GameLevel instance;
	
	public void Awake() 
	{
		if (instance != null) 
		{
			Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
		}
		// A second GameLevel only logs; the later Awake still replaces instance.
		instance = this;
	}
	
	public IEnumerator Start() 
	{
		Messenger.instance.Listen("dimension", this.gameObject);
		Messenger.instance.Listen("mission", this.gameObject);
		Messenger.instance.Listen("bronto", this.gameObject);
		yield return null;
		
		// Wait for the missions to finish loading
		while (!MissionManager.instance.initialLoadComplete) 
		{
			yield return null;
		}
		
		// Needs an object tagged BrontoSpawn in the scene, whose transform places the bronto, its
		// animator and its shadow.
		GameObject spawn = GameObject.FindWithTag("BrontoSpawn");
		SpawnBronto(spawn.transform);
		UpdateDimensionSpecificMaterials(GameLevel.instance.activeDimension);
		
		yield return null;
		yield return null;
		
		LoadingOverlay.instance.Hide();
	}
	
	#region Locking
	
	public void LockOn() 
	{
		// Only the step from 0 to 1 locks and from 1 to 0 unlocks: LockOn, LockOn, LockOff,
		// LockOff creates lock(true) on the first call and lock(false) on the last, so each LockOn
		// needs one matching LockOff.
		if (lockedCount == 0) new MessagePlayerLock(true);
		lockedCount++;
	}
	
	public void LockOff() 
	{
		lockedCount--;
		if (lockedCount == 0) new MessagePlayerLock(false);
	}
	
	#endregion
	
	#region Dimensions
	
	public void _DimensionChange(MessageDimensionChange msg) 
	{
		activeDimension = msg.newDimension;
		UpdateDimensionSpecificMaterials(msg.newDimension);
	}
	
	void UpdateDimensionSpecificMaterials(Dimensions newDimension) 
	{
		float duration = instance.transitionDuration;
		
		// Red: shared and dream objects go red, death objects go blue with zero alpha, and
		// particle tint and fog swap colours; the else branch mirrors this for every non-red
		// dimension.
		if (newDimension == Dimensions.red) 
		{
			StartCoroutine(TimedLerpMaterialColor(RGBObjectShared, Color.red, duration, "_Color"));
			StartCoroutine(TimedLerpMaterialColor(RGBParticle, Color.blue, duration, "_TintColor"));
			StartCoroutine(TimedLerpMaterialColor(RGBParticle, Color.red, duration, "_FogColor"));
			StartCoroutine(TimedLerpMaterialColor(RGBObjectDream, Color.red, duration, "_Color"));
			StartCoroutine(TimedLerpMaterialColor(RGBObjectDeath, new Color(0f, 0f, 1f, 0f), duration, "_Color"));
		} 
		else 
		{
			StartCoroutine(TimedLerpMaterialColor(RGBObjectShared, Color.blue, duration, "_Color"));
			StartCoroutine(TimedLerpMaterialColor(RGBParticle, Color.red, duration, "_TintColor"));
			StartCoroutine(TimedLerpMaterialColor(RGBParticle, Color.blue, duration, "_FogColor"));
			StartCoroutine(TimedLerpMaterialColor(RGBObjectDream, new Color(1f, 0f, 0f, 0f), duration, "_Color"));
			StartCoroutine(TimedLerpMaterialColor(RGBObjectDeath, Color.blue, duration, "_Color"));
		}
	}
	
	public IEnumerator _BrontoStun(MessageBrontoStun msg) 
	{
		// A message stunTime of 2 becomes 1.4 seconds here, the length of both the camera freeze
		// cycle and the colour recovery; stunPercent is the helper's result for 1.4 within 1 to 4,
		// times 0.6.
		float stunTime = msg.stunTime * 0.7f;
		float stunPercent = Helpers.PercentInRange(stunTime, 1, 4) * 0.6f;
		
		if (activeDimension == Dimensions.red) 
		{
			StartCoroutine(TimedStunCamTransition(BlueCam.instance.mimicTransformC, stunTime));
			
			// Material.color writes _Color, so the shared colour jumps a stunPercent share toward
			// blue while dream and death take blue-dimension values; the lerps below bring all
			// three back over stunTime.
			RGBObjectShared.color = new Color(1 - stunPercent, 0f, stunPercent, 1f);
			RGBObjectDream.color = new Color(1f, 0f, 0f, 0f);
			RGBObjectDeath.color = Color.blue;
			
			StartCoroutine(TimedLerpMaterialColor(RGBObjectShared, Color.red, stunTime, "_Color"));
			StartCoroutine(TimedLerpMaterialColor(RGBObjectDream, Color.red, stunTime, "_Color"));
			StartCoroutine(TimedLerpMaterialColor(RGBObjectDeath, new Color(0f, 0f, 1f, 0f), stunTime, "_Color"));
			
			yield return new WaitForSeconds(stunTime);
		} 
		else 
		{
			StartCoroutine(TimedStunCamTransition(RedCam.instance.mimicTransformC, stunTime));
			
			RGBObjectShared.color = new Color(stunPercent, 0f, 1 - stunPercent, 1f);
			RGBObjectDream.color = Color.red;
			RGBObjectDeath.color = new Color(0f, 0f, 1f, 0f);
			
			StartCoroutine(TimedLerpMaterialColor(RGBObjectShared, Color.blue, stunTime, "_Color"));
			StartCoroutine(TimedLerpMaterialColor(RGBObjectDream, new Color(1f, 0f, 0f, 0f), stunTime, "_Color"));
			StartCoroutine(TimedLerpMaterialColor(RGBObjectDeath, Color.blue, stunTime, "_Color"));
			
			yield return new WaitForSeconds(stunTime);
		}
		
		// Snap to the final colours of the current dimension
		if (activeDimension == Dimensions.red) 
		{
			// activeDimension is read again because a dimension message may arrive during the
			// wait; this path also sets RGBCam's background, which a plain dimension change leaves
			// alone.
			RGBObjectShared.color = Color.red;
			RGBObjectDream.color = Color.red;
			RGBObjectDeath.color = new Color(0f, 0f, 1f, 0f);
			RGBCam.instance.camera.backgroundColor = Color.red;
		} 
		else 
		{
			RGBObjectShared.color = Color.blue;
			RGBObjectDream.color = new Color(1f, 0f, 0f, 0f);
			RGBObjectDeath.color = Color.blue;
			RGBCam.instance.camera.backgroundColor = Color.blue;
		}
	}
	
	IEnumerator TimedStunCamTransition(MimicTransformLagged mimicTransform, float time) 
	{
		// Speeds stay 0 for 15% of time, ramp from 0 toward 6 over 60%, hold for 20%, then jump to
		// 100; with time 1.4 that is about 0.21 s frozen, 0.84 s ramping and 0.28 s holding.
		mimicTransform.SetSpeeds(0, 0);
		yield return new WaitForSeconds(time * 0.15f);
		
		float progress = 0;
		while (progress < 1) 
		{
			mimicTransform.SetSpeeds(progress * 6, progress * 6);
			yield return null;
			// Progress grows after the yield, so the first ramp frame sets speeds of 0.
			progress += Time.deltaTime / (time * 0.6f);
		}
		
		yield return new WaitForSeconds(time * 0.2f);
		mimicTransform.SetSpeeds(100, 100);
	}
	
	IEnumerator TimedLerpMaterialColor(Material mat, Color newColor, float time, string property) 
	{
		// Starting from the current value lets a lerp begun during another one continue from where
		// that one left the colour.
		Color startColor = mat.GetColor(property);
		float startTime = Time.time;
		float endTime = Time.time + time;
		
		while (Time.time < endTime) 
		{
			// With time 0.5, a frame 0.25 s in sets the halfway colour.
			Color lerpedColor = Color.Lerp(startColor, newColor, (Time.time - startTime) / (endTime - startTime));
			mat.SetColor(property, lerpedColor);
			yield return null;
		}
		
		// The loop stops short of fraction 1, so the exact target is set here; with time 0 the
		// loop never runs and the colour is set at once.
		mat.SetColor(property, newColor);
	}
	
	#endregion
	
	#region Missions
	
	public void _MissionStart(MessageMissionStart msg) 
	{
		activeMission = msg.mission;
	}
	
	public void _MissionEnd() 
	{
		activeMission = null;
	}
	
	#endregion
	
	public void SpawnBronto(Transform place) 
	{
		// The bronto's mimicPose follows this animator's root, and the shadow follows the bronto's
		// jetpack.
		brontoAnimator = (BrontoAnimator)Instantiate(brontoAnimationPrefab, place.position, place.rotation);
		bronto = (Bronto)Instantiate(brontoPrefab, place.position, place.rotation);
		bronto.mimicPose.otherRoot = brontoAnimator.root;
		
		MimicTransform shadow = (MimicTransform)Instantiate(brontoShadowPrefab, place.position, place.rotation);
		shadow.mimicTransform = bronto.jetpack.transform;
		
		new MessageBrontoSpawn(bronto);
		
		if (RadarDisplay.instance) RadarDisplay.instance.centerTransform = bronto.jetpack.transform;
	}
	
	public GUISkin GetSkin() 
	{
		GUISkin skin = null;
		
		// Any dimension other than red or blue returns null.
		switch (activeDimension) 
		{
			case Dimensions.red:
				skin = dreamSkin;
				break;
			case Dimensions.blue:
				skin = deadSkin;
				break;
		}
		
		return skin;
	}
}
