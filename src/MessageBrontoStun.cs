/*
 * Carries a stun duration, hit area and strength on the "bronto" channel; Main does nothing.
 */
using UnityEngine;

public class MessageBrontoStun : Message {
	public float stunTime;
	public string area;
	public float strength;
	
	public MessageBrontoStun(float stunTime, string area, float strength) : base("bronto") {
		this.area = area;
		this.stunTime = stunTime;
		this.strength = strength;
	}
	
	public override void Main() { }
}
