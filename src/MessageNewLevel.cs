using UnityEngine;

public class MessageNewLevel : Message {
	/// <summary>
	/// Sent on the "game" channel; ScoreKeeper starts new level totals and resets the combos.
	/// </summary>
	public MessageNewLevel() : base("game") {}
	
	public override void Main() {}
}
