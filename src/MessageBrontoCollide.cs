using UnityEngine;

public class MessageBrontoCollide : Message {
	public float strength;
	public string area;
	public float percent;
	
	/// <summary>
	/// Not used by Main here.
	/// </summary>
	static float strengthThreshold = 5f;
	
	public override void Main() {}
}
