/// <summary>
/// Indicates the state the dino thinks the camera is in.
/// This will effect how jetpack thrust and mousedrag is applied 
/// </summary>
public enum CameraState
{
	/// <summary>
	/// The first three states follow the camera in ways that differ; Objective ignores camera
	/// facing and uses explicit forces.
	/// </summary>
	FreeOrbit,				            //inputForceRotation is used to pitch and yaw the dino around his flag joint, camera is independent
	LockedHorizontalVariableVertical, //turn the player to face the direction the camera is facing
	/// <summary>
	/// Unlike the state above, an explicit rotation is given here.
	/// </summary>
	LockedHorizontalLockedVertical,	//a rotation to turn the player is explicitly stated and inputForceRotation is used directly, when in thrust start interpolating back to camera facing
	Objective						            //explicit directional forces will be used
}
