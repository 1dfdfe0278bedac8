using UnityEngine;

public class MessageBrontoCollide : Message {
	public float strength;
	public string area;
	public float percent;
	
	/// <summary>
	/// The strength at which percent reaches 1.
	/// </summary>
	static float strengthThreshold = 5f;
	
	/// <summary>
	/// Sent on the "bronto" channel; area is "head" or "feet".
	/// </summary>
	public MessageBrontoCollide(float strength, string area) : base("bronto") {
		this.strength = strength;
		this.area = area;
		percent = Helpers.PercentInRange(strength, 0, strengthThreshold);
	}
	
	public override void Main() {}
}
