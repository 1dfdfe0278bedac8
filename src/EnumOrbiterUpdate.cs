/// <summary>
/// Enum to indicate Orbiter update method to the editor gui
/// </summary>
public enum EnumOrbiterUpdate
{
	/// <summary>
	/// Update is 0, so it is the default choice.
	/// </summary>
	Update,     //default update is traditional update, don't use FixedUpdate (done last because easily overlooked tendency to do this) 
	LateUpdate, //late update can be very, very useful, especially for avoiding jitter when tracking a dynamic objecy
	/// <summary>
	/// Keep FixedUpdate last so it is not picked by mistake.
	/// </summary>
	FixedUpdate, //don't use unless following an object that uses physics (done last because easily overlooked tendency to do this)
}
