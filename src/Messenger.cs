using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Delivers messages to the listeners of their channel, in the order sent, in LateUpdate. A
/// message named MessageSomething calls "_Something" on each listener, with SendMessage's rules.
/// Persists between scenes, like Global.
/// </summary>
[AddComponentMenu("Global/Messenger")]
public class Messenger : MonoBehaviour {
	// GameObject listeners hear it on every component, component listeners on that one only.
	private Dictionary<string, List<Object>> listeners = new Dictionary<string, List<Object>>();
	private Queue<Message> queue = new Queue<Message>();
	
	public static Messenger instance;
	public static Messenger use;
	
	public void Awake() {
		// Same keep-the-first rule as Global: a duplicate from a later scene removes itself.
		if (instance) {
			Destroy(this.gameObject);
		} else {
			instance = this;
			use = this;
			
			transform.parent = null;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public void Listen(string channel, GameObject listener) { AddListener(channel, listener); }
	
	public void Listen(string channel, Component listener) { AddListener(channel, listener); }
	
	private void AddListener(string channel, Object listener) {
		if (!listeners.ContainsKey(channel)) listeners[channel] = new List<Object>();
		
		// Listening again changes nothing, so a listener hears each message once.
		if (!listeners[channel].Contains(listener)) listeners[channel].Add(listener);
	}
	
	public void Send(Message message) {
		queue.Enqueue(message);
	}
	
	public void LateUpdate() {
		// Messages sent by the handlers join the queue and go out in this same pass.
		while (queue.Count > 0) Deliver(queue.Dequeue());
	}
	
	private void Deliver(Message message) {
		message.Main();
		
		if (!listeners.ContainsKey(message.channel)) return;
		List<Object> list = listeners[message.channel];
		
		// Destroyed listeners are dropped.
		list.RemoveAll(l => l == null);
		
		string handler = "_" + message.GetType().Name.Substring("Message".Length);
		
		// A copy, as a handler may listen to this channel too.
		foreach (Object listener in list.ToArray()) {
			if (listener == null) continue;
			
			if (listener is GameObject)
				((GameObject)listener).SendMessage(handler, message, SendMessageOptions.DontRequireReceiver);
			else
				Call((Component)listener, handler, message);
		}
	}
	
	/// <summary>
	/// SendMessage for one component: the method takes the message or nothing, and one that returns
	/// IEnumerator runs as a coroutine. No such method is fine.
	/// </summary>
	private void Call(Component target, string handler, Message message) {
		MethodInfo method = target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method == null) return;
		
		// A handler that throws is logged, and the other listeners still hear the message.
		try {
			object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { message });
			if (result is IEnumerator && target is MonoBehaviour)
				((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
		} catch (TargetInvocationException e) {
			Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (in " + target.GetType().Name + "." + handler + ")");
		}
	}
}
