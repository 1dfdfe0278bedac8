// Messenger delivery: handler names, GameObject against component listeners, delivery after the
// constructor (and of messages sent while delivering), no double delivery, coroutine handlers.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A listener that writes down what it hears.
public class Hears : MonoBehaviour
{
	public bool relay;   // answers a dimension change with a player lock
	public List<string> heard = new List<string>();

	void _DimensionChange(MessageDimensionChange msg)
	{
		heard.Add("dimension " + msg.newDimension);
		if (relay) new MessagePlayerLock(true);
	}

	void _PlayerLock() { heard.Add("lock"); }

	IEnumerator _BrontoStun(MessageBrontoStun msg)
	{
		heard.Add("stun " + msg.area);
		yield return null;
		heard.Add("stun over");
	}
}

public class MessengerTests
{
	[Fact]
	public void DeliversOnceToEachListenerAfterTheSendersCode()
	{
		Hears g1 = null, g2 = null, s1 = null, s2 = null, s3 = null;
		GameObject group = null;
		EngineHost.Reset();
		EngineHost.RegisterLevel(0, "Test", () =>
		{
			new GameObject("Global").AddComponent<Messenger>();
			group = new GameObject("Group");
			g1 = group.AddComponent<Hears>();
			g1.relay = true;
			g2 = group.AddComponent<Hears>();
			var shared = new GameObject("Shared");
			s1 = shared.AddComponent<Hears>();
			s2 = shared.AddComponent<Hears>();
			s3 = shared.AddComponent<Hears>();
		});
		EngineHost.LoadFirstLevel();

		// The whole GameObject on each channel; components of the shared one by themselves, s1 twice.
		foreach (string channel in new[] { "dimension", "flow", "bronto" }) Messenger.instance.Listen(channel, group);
		Messenger.instance.Listen("dimension", s1);
		Messenger.instance.Listen("dimension", s1);
		Messenger.instance.Listen("dimension", s2);
		Messenger.instance.Listen("flow", s1);
		Messenger.instance.Listen("bronto", s2);

		new MessageDimensionChange(Dimensions.red, Dimensions.blue);
		new MessageBrontoStun(2, "head", 1);
		Assert.Empty(g1.heard);

		EngineHost.Frame();
		string blue = "dimension " + Dimensions.blue;
		Assert.Equal(new[] { blue, "stun head", "lock" }, g1.heard);
		Assert.Equal(new[] { blue, "stun head", "lock" }, g2.heard);
		Assert.Equal(new[] { blue, "lock" }, s1.heard);
		Assert.Equal(new[] { blue, "stun head" }, s2.heard);
		Assert.Empty(s3.heard);

		EngineHost.Frame();
		Assert.Equal("stun over", g2.heard[3]);
		Assert.Equal("stun over", s2.heard[2]);
		Session.NoErrors();
	}
}
