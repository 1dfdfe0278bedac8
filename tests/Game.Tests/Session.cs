// A fresh world for each test, with the host program's levels.
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Session
{
	// The levels registered and level 0 loaded, as the program starts; setup sets the host's
	// settings (the card, ...) before level 0 wakes.
	public static void Start(System.Action setup = null)
	{
		EngineHost.Reset();
		setup?.Invoke();
		GameLevels.Register();
		EngineHost.LoadFirstLevel(0);
	}

	// Then the hub through the game's own flow (as the animatic's end goes there), run until
	// its bronto has spawned.
	public static void ToHub(Hubs hub, System.Action setup = null)
	{
		Start(setup);
		GlobalGame.use.StartCoroutine(GlobalGame.use.FlowHub(hub));
		for (int i = 0; i < 100 && !(GameLevel.instance && GameLevel.instance.bronto); i++) EngineHost.Frame();
	}

	public static GameObject Find(string name) { return EngineHost.Find(name); }

	// A contact held that long, then ended.
	public static void Stand(string a, string b, float seconds)
	{
		EngineHost.Touch(Find(a), Find(b));
		EngineHost.Seconds(seconds);
		EngineHost.Part(Find(a), Find(b));
	}

	// A foot on the k-th start trigger (missions in level order) opens the start window; "Play
	// Mission" once it is in.
	public static Mission Play(int k)
	{
		Stand("FootLeft", "StartTrigger(Clone)#" + k, 2);
		EngineHost.Click("Play Mission");
		EngineHost.Seconds(1);
		return GameLevel.instance.activeMission;
	}

	// No script failed: the stand-in logs a script's exception and goes on.
	public static void NoErrors() { Assert.DoesNotContain(EngineHost.LogLines, l => l.StartsWith("Error:")); }
}
