// Score keeping (job 29): ScoreKeeper is a library component that no game script calls; a game
// that uses it makes these calls.
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class ScoreKeeperTests
{
	// The manager that hears each combo that times out, with the run it had.
	class Manager : MonoBehaviour
	{
		public string done = "";
		void Score_ComboDone(ScoreCombo combo) { done += combo.type + " " + combo.currentCombo + ";"; }
	}

	[Fact]
	public void EventsScoreWithCombosAndBonusesAndTheLevelLogIsSent()
	{
		// Level 0 with the keeper's settings as a game's level file would hold them.
		EngineHost.Reset();
		GameLevels.Register();
		EngineHost.RegisterLevel(0, "Pregame", () =>
		{
			PregameLevel.Build();
			var settings = EngineHost.Find("Global").GetComponent<ScoreKeeper>();
			settings.combos = new[] { new ScoreCombo { type = "ring" }, new ScoreCombo { type = "stomp" } };
			settings.descriptions = new[] { new ScoreText { type = "ring", variant = "gold", description = "Gold Ring", extra = "Right through" } };
			settings.bonuses = new[] { new DataScoreBonus { name = "perfect", display = "Perfect!", description = "No knocks", points = 1000 } };
		});
		EngineHost.LoadFirstLevel(0);
		ScoreKeeper keeper = ScoreKeeper.instance;
		// The manager sits on the keeper's own object, which lasts through the level loads.
		Manager manager = (Manager)keeper.gameObject.AddComponent(typeof(Manager));
		keeper.manager = manager.gameObject;
		Evvivan.instance.StartCoroutine(Evvivan.instance.NewGame());
		EngineHost.Frame();

		// A run of rings: 0.25 more each time, rounded down to 50s. A stomp during it gets 0.1 for
		// each ring of the run and gives the rings half its 3 s.
		Assert.Equal(100, keeper.ScoreEvent("ring", "gold", 100, new Vector3(1.5f, 2, -3)).points);
		Assert.Equal(100, keeper.ScoreEvent("ring", "gold", 100).points);
		Assert.Equal(150, keeper.ScoreEvent("ring", "", 100).points);
		Assert.Equal(250, keeper.ScoreEvent("stomp", "", 200).points);
		Assert.Equal(5, ((ScoreCombo)keeper.GetCombo("ring")).currentTime);
		Assert.Equal(1000, keeper.Bonus("perfect").points);
		Assert.Equal(50, keeper.ScoreEvent("fish", "", 99).points);
		Assert.Contains("Warning: Tried to score an unknown combo type: 'fish'", EngineHost.LogLines);
		Assert.Equal(("Gold Ring", "Right through", "Perfect!", "Stomp"),
			(keeper.GetDescription("ring", "gold"), keeper.GetExtraText("ring", "gold"), keeper.GetDescription("bonus", "perfect"), keeper.GetDescription("stomp")));
		Assert.Equal(1650, keeper.scoresLevel.total);

		// The stomp's run times out after 3 s, the rings' after 5; the manager hears each.
		EngineHost.Seconds(3.1f);
		Assert.Equal("stomp 1;", manager.done);
		EngineHost.Seconds(2);
		Assert.Equal("stomp 1;ring 3;", manager.done);
		Assert.Equal(0, ((ScoreCombo)keeper.GetCombo("ring")).currentCombo);

		// The level's log goes to the game's log on the server: each event in order, each ended by '|'.
		keeper.SendLevelLog();
		string log = Evvivan.instance.server.gameLogs[Evvivan.instance.gameLogID].Single();
		Assert.StartsWith("ring,gold,100,1,1.5,2,-3,0.02,0.02,|", log);
		Assert.Equal(new[] { "ring,gold,100", "ring,gold,100", "ring,,150", "stomp,,250", "bonus,perfect,1000", "fish,,50", "" },
			log.Split('|').Select(e => string.Join(",", e.Split(',').Take(3))));

		// A new level starts the level's totals again, a new game both.
		new MessageNewLevel();
		EngineHost.Frame();
		Assert.Equal((0, 1650), (keeper.scoresLevel.total, keeper.scoresGame.total));
		new MessageNewGame();
		EngineHost.Frame();
		Assert.Equal(0, keeper.scoresGame.total);
		Session.NoErrors();
	}
}
