using UnityEngine;

/// <summary>
/// Turns the object to face the RGBCam instance each frame once all Update calls have run.
/// </summary>
[System.Serializable]
[AddComponentMenu("GUI/3D Text/Camera Facing Billboard")]
public class CameraFacingBillboard : MonoBehaviour
{
    public bool faceXZ = false;
	
	// C: Transform
	private Transform transformC;
	
	// Startup shit
	public void Start()
	{
		// Grab transform
		transformC = transform;
	}
	
	// Will be called after all regular update functions have been completed
	public void LateUpdate()
	{
		// Make it go
		Quaternion q = Quaternion.FromToRotation(-Vector3.forward, RGBCam.instance.transformC.position - transformC.position);
		
		// Lock XY?
		if(!faceXZ)
		{
			// x and z are zeroed one at a time, re-reading the angles between, so the object only
			// turns about Y, staying upright.
			Vector3 euler = q.eulerAngles;
			euler.x = 0;
			q.eulerAngles = euler;
			euler = q.eulerAngles;
			euler.z = 0;
			q.eulerAngles = euler;
		}
		
		// Positioning
		transformC.rotation = q;
	}
}
