/// <summary>
/// Carries a spawned Bronto on the "bronto" channel; Main does nothing.
/// </summary>
public class MessageBrontoSpawn : Message {
	public Bronto bronto;
	
	public MessageBrontoSpawn(Bronto bronto) : base("bronto") {
		this.bronto = bronto;
	}
	
	public override void Main() { }
}
