/// <summary>
/// Moves the game camera around a followed target in one of four states, and plays a faded tour of
/// queued highlight shots. Update turns mouse input into state changes. FixedUpdate eases
/// realTargetPos and realTargetRot toward the target, sets the field of view, then calls the method
/// for the current state. FreeOrbit orbits by mouse, LockedHorizontalVariableVertical follows the
/// target's yaw with a pitch set by vertical velocity, and LockedHorizontalLockedVertical uses a
/// fixed pitch. Objective plays CameraQueue entries through coroutines that fade a shared overlay
/// material. SetState changes the state and resets the orbit angles and follow speed.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Camera-Control/Camera Control")]
public class CameraControl : UnityEngine.MonoBehaviour
{
	public static CameraControl instance;
	
	public UnityEngine.Transform target;
	public float minDistance = 5;
	public float maxDistance = 20;
	public float rotSeekSpeed = 1;
	public float fadeTime = 1;
	public CameraState state = CameraState.FreeOrbit;
	
	public UnityEngine.GUIText debugText;
	public bool listenForMouse = true;
	
	/// <summary>
	/// The per-state methods set desiredDistance. distance chases it in FixedUpdate, and
	/// positioning uses distance.
	/// </summary>
	private float desiredDistance = 15;
	private float distance = 15;
	/// <summary>
	/// How quickly realTargetPos eases toward the target. SetState sets it to 10 for FreeOrbit and
	/// 4 for LockedHorizontalVariableVertical.
	/// </summary>
	private float realTargetPosLerpSpeed = 4;
	
	private UnityEngine.Rigidbody rigidbodyC;
	
	/// <summary>
	/// Smoothed copies of the target's position and yaw that every follow mode positions around, so
	/// the camera trails sudden target motion.
	/// </summary>
	private UnityEngine.Vector3 realTargetPos;
	private UnityEngine.Quaternion realTargetRot;
	
	public float xSpeed = 100;
	
	public float ySpeed = 100;
	
	public float xMinLimit = -90;
	
	public float xMaxLimit = 90;
	
	public float orbitDistance = 22;
	
	/// <summary>
	/// Free-orbit pitch (x) and yaw (y) in degrees. SetState seeds them and DoFreeOrbit changes
	/// them from mouse movement.
	/// </summary>
	private float x = 0;
	private float y = 0;
	
	public float rotationOffsetHigh = 60;
	public float rotationOffsetLow = 35;
	public float rotationCenter = 35;
	public float peakSpeed = 10;
	public float peakSpeedBehind = 30;
	public float rotateSpeed = 5;
	public float xRot = 30;
	
	public float timeToWait = 5;
	public float travelDistance = 5;
	
	/// <summary>
	/// True while a DoObjective run is in progress, so the extra copies that FixedUpdate starts
	/// return at once.
	/// </summary>
	private bool waiting = false;
	
	private UnityEngine.Camera[] gameCams;
	
	public void Awake()
	{
		if (instance)
			UnityEngine.Debug.LogError("Instance already exists!", this);
		instance = this;
	}
	
	public void Start()
	{
		Messenger.instance.Listen("bronto", this.gameObject);
		Messenger.instance.Listen("flow", this.gameObject);
		// Starts with a fully transparent fade, so the view is clear until FadeOut runs.
		DreamOverlay.instance.fadeMat.SetColor("_FadeColor", new UnityEngine.Color(0, 0, 0, 0));
		
		// Find all of the game cameras
		UnityEngine.GameObject[] cameraObjects = UnityEngine.GameObject.FindGameObjectsWithTag("GameCamera");
		// One slot beyond the tagged cameras holds the main camera, so SetFOV changes it too.
		gameCams = new UnityEngine.Camera[cameraObjects.Length+1];
		int i = 0;
		for (i = 0; i < cameraObjects.Length; i++)
			gameCams[i] = cameraObjects[i].camera;
		// After the loop i equals cameraObjects.Length, so this fills the extra slot.
		gameCams[i] = UnityEngine.Camera.main;
	}
	
	public void _PlayerLock(MessagePlayerLock msg)
	{
		// While the player is locked, Update stops reading the mouse and holds the follow state.
		listenForMouse = !msg.isLocked;
	}
	
	public void SetFOV(float fov)
	{
		foreach (UnityEngine.Camera cam in gameCams)
			cam.fieldOfView = fov;
	}
	
	public void ShowHighlightQueue()
	{
		// With an empty queue, Objective would only fade to black and back, so the state is left
		// unchanged.
		if (CameraQueue.Count() == 0) // make sure we should actually move
			return;
		SetState(CameraState.Objective);
	}
	
	public void _BrontoSpawn(MessageBrontoSpawn msg)
	{
		target = msg.bronto.cameraTarget.transform;
		// Snapping the smoothed position and rotation to the new target keeps the camera from
		// sweeping over from the previous one.
		realTargetPos = target.position;
		realTargetRot = target.rotation;
		this.transform.rotation = realTargetRot;
		SetState(CameraState.LockedHorizontalVariableVertical);
		// DoLHVV reads this rigidbody's vertical velocity, and it is assigned only here.
		rigidbodyC = msg.bronto.jetpack.rigidbody;
	}
	
	public void Update()
	{
		// Input cannot leave Objective mode. DoObjective switches back when the queue runs out.
		if (state == CameraState.Objective) // don't update controls if we're in objective mode
			return;
		else if (!listenForMouse)
		{	
			// With mouse input off, the camera is forced into the follow state each frame unless
			// it is already there.
			if (state != CameraState.LockedHorizontalVariableVertical)
				SetState(CameraState.LockedHorizontalVariableVertical);	
			return;
		}
		// switch states
		if (UnityEngine.Input.GetMouseButtonDown(0))
			SetState(CameraState.FreeOrbit);
		
		// Holding the left button orbits freely. Releasing it returns to following the target's
		// heading.
		if (UnityEngine.Input.GetMouseButtonUp(0))
			SetState(CameraState.LockedHorizontalVariableVertical);
		
		// constraint controls
		distance = UnityEngine.Mathf.Clamp(distance, minDistance, maxDistance);
	}

	public void FixedUpdate()
	{
		// if there's no target don't try to follow it
		if (!target)
			return;
		
		// make the real target position and rotation come close to the
		// input values. this makes the camera lag behind sometimes
		realTargetPos = UnityEngine.Vector3.Lerp(realTargetPos, target.position, UnityEngine.Time.deltaTime*realTargetPosLerpSpeed);
		// After the slerp, roll and then pitch are zeroed, so the smoothed rotation keeps only the
		// target's yaw.
		realTargetRot = UnityEngine.Quaternion.Slerp(realTargetRot, target.rotation, UnityEngine.Time.deltaTime*rotSeekSpeed);
		UnityEngine.Vector3 euler = realTargetRot.eulerAngles;
		euler.z = 0;
		realTargetRot.eulerAngles = euler;
		euler = realTargetRot.eulerAngles;
		euler.x = 0;
		realTargetRot.eulerAngles = euler;
		
		Helpers.DrawXYZGizmo(realTargetPos, realTargetRot, 1);
		
		// Field of view runs from 60 to 85 degrees as jetpack speed rises, measured against the 5
		// to 30 range, and applies to every camera in gameCams.
		SetFOV(UnityEngine.Mathf.Lerp(60, 85, Helpers.PercentInRange(Jetpack.instance.speed, 5, 30)));
		
		// With a step of 0.02 s, 0.02 × 5 = 0.1, so distance covers a tenth of the remaining gap
		// each step.
		distance = UnityEngine.Mathf.Lerp(distance, desiredDistance, UnityEngine.Time.deltaTime*5);
		
		// Reading the field once makes the dispatch and the debug text agree on one state for this
		// step.
		CameraState state = this.state;
		// In Objective mode a new DoObjective coroutine starts on every fixed step. The waiting
		// flag makes all but one of them return immediately.
		if (state == CameraState.FreeOrbit)
			DoFreeOrbit();
		else if (state == CameraState.LockedHorizontalVariableVertical)
			DoLHVV();
		else if (state == CameraState.LockedHorizontalLockedVertical)
			DoLHLV();
		else if (state == CameraState.Objective)
			StartCoroutine(DoObjective());
		else
			UnityEngine.Debug.LogError("Invalid Camera State");
		
		if (debugText)
			debugText.text = "Camera State: " + state;
	}
	
	public void SetState(CameraState newState)
	{
		if (newState == CameraState.FreeOrbit)
		{
			// Seeding from the current rotation keeps the view from jumping. eulerAngles.x runs
			// from 0 to 360, so a pitch above xMaxLimit is taken as negative: 350 becomes -10,
			// inside the default -90 to 90.
			UnityEngine.Vector3 angles = transform.eulerAngles;
			x = angles.x;
			if (x > xMaxLimit)
				x -= 360;
			y = angles.y;
			realTargetPosLerpSpeed = 10;
		}
		else if (newState == CameraState.LockedHorizontalVariableVertical)
			realTargetPosLerpSpeed = 4;
		else if (newState == CameraState.LockedHorizontalLockedVertical || newState == CameraState.Objective) { }
		else
			UnityEngine.Debug.LogError("Invalid New Camera State");

		this.state = newState;
	}
	
	private void DoFreeOrbit()
	{
		// go at a locked distance from the target
		desiredDistance = orbitDistance;
		
		// Horizontal mouse turns yaw and vertical mouse turns pitch, by 0.02 × speed degrees per
		// axis unit. Pitch is then limited with Helpers.ClampAngle.
		y += UnityEngine.Input.GetAxis("Mouse X") * xSpeed * 0.02f;
		x -= UnityEngine.Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
		x = Helpers.ClampAngle(x, xMinLimit, xMaxLimit);

		UnityEngine.Quaternion rotation = UnityEngine.Quaternion.Euler(x, y, 0);
		UnityEngine.Quaternion smoothed = UnityEngine.Quaternion.Slerp(transform.rotation, rotation, UnityEngine.Time.deltaTime*20);
		
		// The camera sits distance units behind the smoothed rotation from realTargetPos, then is
		// lifted 0.75 to 3.75 units as planar speed rises.
		UnityEngine.Vector3 position = (smoothed * new UnityEngine.Vector3(0.0f, 0.0f, -distance)) + realTargetPos;
		float height = UnityEngine.Mathf.Lerp(0.75f, 3.75f, Helpers.PercentInRange(Jetpack.instance.speedPlanar, 5, 30));
		position += new UnityEngine.Vector3(0, height, 0);
		
		UnityEngine.RaycastHit hit;
	    // The backward ray from the target tests only Layers.IgnoreRaycast, the layer that
	    // DimensionSpecificCameraCollider gives to active-dimension colliders. On a hit the camera
	    // moves to 2 units short of it: with a hit at 12 it sits 10 units behind.
	    if (UnityEngine.Physics.Raycast(realTargetPos, smoothed * new UnityEngine.Vector3(0.0f, 0.0f, -1.0f), out hit, distance, 1 << Layers.IgnoreRaycast))
	    	position = (smoothed * new UnityEngine.Vector3(0.0f, 0.0f, -hit.distance + 2)) + realTargetPos;
		
		transform.rotation = smoothed;
		transform.position = position;
	}
	
	private void DoLHVV()
	{
		// Follow distance shrinks from 8.3 to 6 as planar speed rises.
		desiredDistance = UnityEngine.Mathf.Lerp(8.3f, 6, Helpers.PercentInRange(Jetpack.instance.speedPlanar, 5, 30));
		
		float pitch;
		// Falling pitches the camera down from rotationCenter toward rotationOffsetHigh: with the
		// defaults, falling at 5 gives 25 × 0.5 + 35 = 47.5. Rising tilts it from 35 toward -35:
		// climbing at 5 gives 35 - 70 × 0.5 = 0.
		if (rigidbodyC.velocity.y < 0)
			pitch = (rotationOffsetHigh-rotationCenter) * UnityEngine.Mathf.Clamp01(UnityEngine.Mathf.Abs(rigidbodyC.velocity.y)/peakSpeed) + rotationCenter;
		else
			pitch = ((((rotationOffsetLow+rotationCenter) * UnityEngine.Mathf.Clamp01(rigidbodyC.velocity.y/peakSpeed)) - rotationCenter) * -1);
		
		// Forward speed flattens the pitch toward level. Mathf.Lerp clamps t, so with
		// peakSpeedBehind at 30, a forward speed of 15 halves the pitch and 30 or more zeroes it.
		pitch = UnityEngine.Mathf.Lerp(pitch, 0, UnityEngine.Mathf.Abs(Jetpack.instance.speedForward)/peakSpeedBehind);
		
		UnityEngine.Quaternion rotation = UnityEngine.Quaternion.Euler(pitch, realTargetRot.eulerAngles.y, 0);
		UnityEngine.Quaternion smoothed = UnityEngine.Quaternion.Slerp(transform.rotation, rotation, UnityEngine.Time.deltaTime*(rotateSpeed));
		
		UnityEngine.Vector3 position = (smoothed * new UnityEngine.Vector3(0.0f, 0.0f, -distance)) + realTargetPos;
		
		UnityEngine.RaycastHit hit;
	    // This is the same collision test as in DoFreeOrbit. Here it runs before the height lift,
	    // so the lift still applies after a hit.
	    if (UnityEngine.Physics.Raycast(realTargetPos, smoothed * new UnityEngine.Vector3(0.0f, 0.0f, -1.0f), out hit, distance, 1 << Layers.IgnoreRaycast))
	    	position = (smoothed * new UnityEngine.Vector3(0.0f, 0.0f, -hit.distance + 2)) + realTargetPos;
		
		float height = UnityEngine.Mathf.Lerp(0.75f, 3.75f, Helpers.PercentInRange(Jetpack.instance.speedPlanar, 5, 30));
		
		transform.rotation = smoothed;
		transform.position = position + new UnityEngine.Vector3(0, height, 0);

	}
	
	private void DoLHLV()
	{
		// position and rotate it appropriately
		UnityEngine.Quaternion rotation = UnityEngine.Quaternion.Euler(xRot, realTargetRot.eulerAngles.y, 0);
		
		UnityEngine.Vector3 position = (rotation * new UnityEngine.Vector3(0.0f, 0.0f, -distance)) + realTargetPos;
		
		transform.rotation = rotation;
		transform.position = position;
	}
	
	private System.Collections.IEnumerator DoObjective()
	{
		if (waiting)
			yield break;
		
		CameraQueueElement element = CameraQueue.NextInQueue();
		// An empty queue ends the tour: fade to black, return to following, then start fading back
		// in without waiting for it.
		if (element == null)
		{
			waiting = true;
			yield return StartCoroutine(FadeOut());
			SetState(CameraState.LockedHorizontalVariableVertical);
			waiting = false;
			StartCoroutine(FadeIn());
			yield break;
		}
		// waiting stays true until LookAtObjective finishes. The next fixed step after that pulls
		// the next entry.
		waiting = true;
		// This needs a TextOverlay on the same object. Its text shows for the whole shot and is
		// cleared afterwards.
		TextOverlay overlay = (TextOverlay)GetComponent(typeof(TextOverlay));
		overlay.overlayText = element.text; // show our text
		yield return StartCoroutine(LookAtObjective(element));
		overlay.overlayText = string.Empty;
		waiting = false;
	}
	
	private System.Collections.IEnumerator LookAtObjective(CameraQueueElement element)
	{
		// The cut happens under full black: FadeOut completes first, then FadeIn runs alongside
		// the camera move.
		yield return StartCoroutine(FadeOut());
		
		StartCoroutine(FadeIn());
		
		// note our start and end positions so we can make our little keyframes 
		UnityEngine.Vector3 camStart;
		// Without a fixed position, the start is a random point on a sphere of radius
		// element.distance around the target.
		if (element.positionSet)
			camStart = element.position;
		else
			camStart = (element.target + (UnityEngine.Random.onUnitSphere * element.distance));
		// The camera drifts travelDistance units in a random direction over timeToWait seconds,
		// turning every frame to face the target.
		UnityEngine.Vector3 camEnd = camStart + (UnityEngine.Random.onUnitSphere * travelDistance);
		float startTime = UnityEngine.Time.time;
		
		// zoom zoom time
		while (UnityEngine.Time.time - startTime < timeToWait)
		{
			transform.position = UnityEngine.Vector3.Lerp(camStart, camEnd, (UnityEngine.Time.time - startTime) / timeToWait);
			transform.LookAt(element.target);
			yield return null;
		}
	}
	
	private System.Collections.IEnumerator FadeOut()
	{
		float startTime = UnityEngine.Time.time;
		
		// Alpha rises from 0 to 1 over fadeTime. The loop stops just short of 1, so the exact
		// value is set after it. A fadeTime of zero or less goes straight to opaque.
		while (UnityEngine.Time.time - startTime < fadeTime)
		{
			// gradient from FadeIn to FadeOut
			DreamOverlay.instance.fadeMat.SetColor("_FadeColor", UnityEngine.Color.Lerp(new UnityEngine.Color(0, 0, 0, 0), new UnityEngine.Color(0, 0, 0, 1), (UnityEngine.Time.time - startTime)/fadeTime));
			yield return null;
		}
		
		DreamOverlay.instance.fadeMat.SetColor("_FadeColor", new UnityEngine.Color(0, 0, 0, 1));
		yield break;
	}
	
	private System.Collections.IEnumerator FadeIn()
	{
		float startTime = UnityEngine.Time.time;
		
		// Mirrors FadeOut, with alpha falling from 1 to 0 and then set to exactly 0.
		while (UnityEngine.Time.time - startTime < fadeTime)
		{
			// gradient from FadeOut to FadeIn
			DreamOverlay.instance.fadeMat.SetColor("_FadeColor", UnityEngine.Color.Lerp(new UnityEngine.Color(0, 0, 0, 1), new UnityEngine.Color(0, 0, 0, 0), (UnityEngine.Time.time - startTime)/fadeTime));
			yield return null;
		}
		
		DreamOverlay.instance.fadeMat.SetColor("_FadeColor", new UnityEngine.Color(0, 0, 0, 0));
		yield break;
	}
}
