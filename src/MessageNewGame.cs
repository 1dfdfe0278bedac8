using UnityEngine;

public class MessageNewGame : Message {
	/// <summary>
	/// Sent on the "game" channel; ScoreKeeper starts new totals.
	/// </summary>
	public MessageNewGame() : base("game") {}
	
	public override void Main() {}
}
