using UnityEngine;

/// <summary>
/// Base of every message. Building one hands it to the Messenger, which delivers it after the
/// sender's code has finished, so the subclass constructor has set its fields by then.
/// </summary>
[System.Serializable]
public class Message {
	public string channel;
	
	public Message(string channel) {
		this.channel = channel;
		Messenger.instance.Send(this);
	}
	
	/// <summary>
	/// Run by the Messenger once, just before the listeners hear the message.
	/// </summary>
	public virtual void Main() {}
}
