// Jobs 10 to 19 through the hubs' missions: the data, the start window, each kind of mission
// played to its end by its own rule, the summary, failure, unlocks and the hub list.
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class MissionTests
{
	static Mission Mission(string name) { return Find(name).GetComponent<Mission>(); }
	static T[] All<T>() where T : Object { return (T[])Object.FindObjectsOfType(typeof(T)); }

	// The texts drawn one after another in the last frame.
	static void Shows(params string[] texts)
	{
		var screen = EngineHost.ScreenText.ToList();
		int at = screen.IndexOf(texts[0]);
		Assert.True(at >= 0, texts[0] + " is not in: " + string.Join(" | ", screen));
		Assert.Equal(texts, screen.Skip(at).Take(texts.Length));
	}

	static void Pass(string ring)
	{
		EngineHost.Touch(Find("BrontoTrigger"), Find(ring));
		EngineHost.Frames(2);
	}

	// Ring Run flown: its rings in turn, then the end trigger; the summary comes in.
	static Mission RingRun()
	{
		Mission ring = Play(1);
		for (int i = 1; i <= 4; i++) Pass("Ring(Clone)#" + i);
		Stand("FootLeft", "EndTrigger(Clone)#1", 1.2f);
		EngineHost.Seconds(1);
		return ring;
	}

	// A score the server keeps from an earlier run.
	static void Score(string id, int score)
	{
		EvvivanForm form = Evvivan.GetForm();
		form.AddObject("scoreData", DataMissionScore.Create(id, "", score, 0, 30));
		form.Submit("jetpack_new_missionscore");
	}

	// Earlier runs' scores, then Hub1 loaded again: its missions read them at the start.
	static void Earlier(params (string id, int score)[] scores)
	{
		foreach (var s in scores) Score(s.id, s.score);
		Application.LoadLevel((int)Levels.Hub1);
		EngineHost.Frame();
		for (int i = 0; i < 100 && !GameLevel.instance.bronto; i++) EngineHost.Frame();
	}

	[Fact]
	public void MissionDataLoadsWithEarlierScoresAndTheirUnlocks()
	{
		Session.ToHub(Hubs.Hub1);
		Mission ring = Mission("RingMission");
		Assert.Equal(new[] { "Ring Run", "Platform Hop", "Fruit Basket", "The Gauntlet", "Test Flight" },
			new[] { "RingMission", "PlatformMission", "CollectibleMission", "GauntletMission", "DebugMission" }.Select(n => Mission(n).info.name));
		Assert.True(MissionManager.instance.allMissions.All(m => m.loaded));
		Assert.Equal((2000, 2500, 60f, 10), (ring.info.goalNormal, ring.info.goalExpert, ring.info.maxTime, ring.info.scorePerSecond));
		Assert.Empty(ring.info.scoresUser);
		Assert.False(ring.info.completed);
		Assert.Null(Find("UnlockedArch(Clone)"));

		// A best of 2,100 at Ring Run beats its normal goal; 1,200 at Platform Hop only equals it.
		Earlier(("11", 2100), ("12", 1200));
		ring = Mission("RingMission");
		Mission platform = Mission("PlatformMission");
		Assert.Equal(2100, ring.info.scoresUser[0].score);
		Assert.Equal("Guest", ring.info.scoresAllTime[0].userName);
		Assert.True(ring.info.completed && ring.info.goalNormalComplete && !ring.info.goalExpertComplete);
		Assert.True(platform.info.completed && !platform.info.goalNormalComplete);
		// The ring mission's unlock stands again, without a highlight; 3,300 in all is short of
		// the level unlock.
		Assert.Equal(new Vector3(28, 0, 50), Find("UnlockedArch(Clone)").transform.position);
		Assert.Equal(0, CameraQueue.Count());
		Assert.Null(Find("HubTransporter(Clone)"));
		NoErrors();
	}

	[Fact]
	public void StartTriggerOpensTheStartWindowAndPlayMissionStartsIt()
	{
		Session.ToHub(Hubs.Hub1);
		Mission ring = Mission("RingMission");
		GameObject start = Find("StartTrigger(Clone)#1");
		Assert.Same(ring, start.GetComponent<MissionFlowTrigger>().missionC);

		// Less than a second on it asks nothing.
		EngineHost.Touch(Find("FootLeft"), start);
		EngineHost.Seconds(0.9f);
		Assert.True(MissionSummary.instance == null);
		EngineHost.Seconds(1.1f);
		EngineHost.Part(Find("FootLeft"), start);
		Shows("Ring Run", "Goal:", "GoalExpertIcon", "2,500", "GoalNormalIcon", "2,000",
			"Fly through every ring before the time runs out.", "Hint: The next ring opens when you pass the last one.",
			"Personal Best:", "GoalUnfinishedIcon", "No scores!", "Online Best:", "GoalUnfinishedIcon", "No scores!",
			"Close", "Play Mission");
		Assert.False(CameraControl.instance.listenForMouse);

		EngineHost.Click("Play Mission");
		EngineHost.Seconds(1.5f);
		Assert.Same(ring, GameLevel.instance.activeMission);
		Shows("Ring Run", "X", "Play Time:\n0:01.46\n\nTime Bonus:\n585\n\nRings:\n0/4\n\nScore:\n585");
		Assert.True(MissionSummary.instance == null);
		Assert.True(CameraControl.instance.listenForMouse);
		// The start leaves the radar and goes dark; the end shows there, not yet armed.
		Assert.True(start.GetComponent<RadarObject>().arrowBlip == null);
		Assert.False(start.transform.Find("Particles").particleEmitter.emit);
		RadarObject end = ring.endTrigger.GetComponent<RadarObject>();
		Assert.Same(RadarDisplay.instance.inactiveEnd, end.blipMaterial);
		Assert.Same(end.blipMaterial, end.arrowBlip.transform.parent.renderer.sharedMaterial);
		NoErrors();
	}

	[Fact]
	public void RingsOpenInTurnAndTheEndTriggerCompletesTheMission()
	{
		Session.ToHub(Hubs.Hub1);
		// Another player's earlier 2,590.
		Evvivan.instance.profile = new EvvivanProfile("Rex");
		Score("11", 2590);
		Evvivan.instance.SignInGuest();

		Mission mission = Play(1);
		Ring[] rings = All<Ring>();
		Assert.Equal(4, rings.Length);
		// Only the first is open: the second lets the bronto through.
		Pass("Ring(Clone)#2");
		Assert.False(rings[1].collected);
		Pass("Ring(Clone)#1");
		Assert.True(rings[0].collected && rings[1].ringActive && !rings[2].ringActive);
		Assert.Same(RadarDisplay.instance.activeObjective, rings[1].GetComponent<RadarObject>().blipMaterial);
		Pass("Ring(Clone)#2");
		Pass("Ring(Clone)#3");
		Pass("Ring(Clone)#4");
		Assert.Equal(4, mission.info.thisRecord.rawScore);
		// The last ring arms the end trigger; the mission runs on until the bronto lands there.
		Assert.Same(mission, GameLevel.instance.activeMission);
		Assert.Same(RadarDisplay.instance.activeEnd, mission.endTrigger.GetComponent<RadarObject>().blipMaterial);
		Assert.True(mission.endTrigger.transform.Find("Particles").particleEmitter.emit);

		Stand("FootLeft", "EndTrigger(Clone)#1", 1.2f);
		EngineHost.Seconds(1.5f);
		Assert.Null(GameLevel.instance.activeMission);
		Assert.Empty(All<Ring>());
		DataMissionScore record = mission.info.thisRecord;
		Assert.Equal((2578, 2, 2), (record.score, record.rankToday, record.rankAllTime));
		Assert.True(mission.info.goalNormalComplete && mission.info.goalExpertComplete);
		Assert.Contains("Log: Achievement earned: 27", EngineHost.LogLines);
		Shows("Ring Run", "Results:", "2,578", "0:02.20", "GoalExpertIconLarge",
			"Congrats!  That was your best score yet!  But can you beat Rex's score of 2,590?",
			"Score Details:", "Today's Rank", "All-Time Rank", "Time Bonus", "Rings", "2", "2", "+578", "+2,000 (4 / 4)",
			"Records:", "Show Online (All-Time)", "Show Online (Today)", "Show My Scores",
			"Online (All-Time)", "GoalExpertIcon", "2,590", "Rex", "GoalExpertIcon", "2,578", "Guest", "Retry", "Return to Game");
		EngineHost.Click("Show Online (Today)");
		EngineHost.Frames(2);
		Shows("Online (Today)", "GoalExpertIcon", "2,590", "Rex", "GoalExpertIcon", "2,578", "Guest", "Retry");
		EngineHost.Click("Show My Scores");
		EngineHost.Frames(2);
		Shows("Your Best", "GoalExpertIcon", "2,578", "Guest", "Retry");

		// Retry: the bronto back at the mission's start, the rings anew.
		EngineHost.Click("Retry");
		EngineHost.Frames(2);
		Assert.Same(mission, GameLevel.instance.activeMission);
		Assert.True((GameLevel.instance.bronto.transform.position - new Vector3(20, 2, 17)).magnitude < 0.1f);
		EngineHost.Seconds(1);
		Assert.Equal(4, All<Ring>().Count(r => !r.collected));
		Assert.True(MissionSummary.instance == null);
		NoErrors();
	}

	[Fact]
	public void UnorderedRingsOpenTogetherAndTheLastEndsTheMission()
	{
		// Hub2's Sky Rings has no end trigger; both rings in a second beat its expert goal.
		Session.ToHub(Hubs.Hub2);
		Mission mission = Play(1);
		Assert.Equal("Sky Rings", mission.info.name);
		Assert.True(All<Ring>().All(r => r.ringActive));
		Pass("Ring(Clone)#2");
		Assert.Same(mission, GameLevel.instance.activeMission);
		Pass("Ring(Clone)#1");
		Assert.Null(GameLevel.instance.activeMission);
		Assert.Equal(2, mission.info.thisRecord.rawScore);
		Assert.True(mission.info.goalExpertComplete);
		NoErrors();
	}

	[Fact]
	public void PlatformsCountWhenLandedOnForTheirTime()
	{
		Session.ToHub(Hubs.Hub1);
		Mission mission = Play(2);
		Platform[] platforms = All<Platform>();
		Assert.True(platforms.All(p => p.platformActive));

		// Any order; one and a half seconds is not enough, two are.
		EngineHost.Touch(Find("FootLeft"), Find("Platform(Clone)#3"));
		EngineHost.Seconds(1.5f);
		Assert.False(platforms[2].collected);
		EngineHost.Seconds(0.6f);
		Assert.True(platforms[2].collected);
		Assert.Same(RadarDisplay.instance.inactiveObjective, platforms[2].GetComponent<RadarObject>().blipMaterial);
		EngineHost.Part(Find("FootLeft"), Find("Platform(Clone)#3"));
		EngineHost.Frame();
		Assert.Contains("Platforms:\n1/3", EngineHost.ScreenText.Single(t => t.StartsWith("Play Time:")));

		// The last one ends the mission at once (it has no end trigger).
		EngineHost.Touch(Find("FootLeft"), Find("Platform(Clone)#1"));
		EngineHost.Touch(Find("FootRight"), Find("Platform(Clone)#2"));
		EngineHost.Seconds(2.1f);
		Assert.Null(GameLevel.instance.activeMission);
		Assert.True(mission.info.completed);
		Assert.Equal((1500 + 848, 3), (mission.info.thisRecord.score, mission.info.thisRecord.rawScore));
		NoErrors();
	}

	[Fact]
	public void CollectiblesAppearInOrderAndTheLastFinishes()
	{
		Session.ToHub(Hubs.Hub1);
		Mission mission = Play(3);
		GameObject first = Find("Collectible(Clone)#1"), second = Find("Collectible(Clone)#2");
		Assert.True(first.active && !second.active && !Find("Collectible(Clone)#3").active);

		// The second is not there yet; the first shows it.
		Pass("Collectible(Clone)#2");
		EngineHost.Part(Find("BrontoTrigger"), second);
		Assert.False(second.GetComponent<Collectible>().collected);
		Pass("Collectible(Clone)#1");
		Assert.True(first.GetComponent<Collectible>().collected && !first.active && second.active);
		Assert.Equal(first.transform.position, Find("Burst").transform.position);
		Pass("Collectible(Clone)#2");
		Assert.Same(mission, GameLevel.instance.activeMission);
		Pass("Collectible(Clone)#3");
		EngineHost.Frame();
		Assert.Null(GameLevel.instance.activeMission);
		Assert.True(mission.info.completed);
		Assert.InRange(mission.info.thisRecord.score, 20 * 118, 20 * 119);
		NoErrors();
	}

	[Fact]
	public void GauntletEnemiesCrossAndTheHazardTakesPointsAndAddsTime()
	{
		Session.ToHub(Hubs.Hub1);
		Mission mission = Play(4);
		// One enemy in each box at the start, then one a second from each side of it, fading in
		// as it crosses, gone after the three seconds a crossing takes.
		GauntletEnemy[] enemies = All<GauntletEnemy>();
		Assert.Equal(2, enemies.Length);
		EngineHost.Seconds(0.1f);
		GauntletEnemy enemy = All<GauntletEnemy>()[3];
		Vector3 from = enemy.transform.position;
		Assert.Equal(30, Mathf.Abs(from.x - (-20)), 3);
		EngineHost.Seconds(0.5f);
		Assert.InRange(enemy.renderer.material.color.a, 0.45f, 0.55f);
		Assert.InRange(Mathf.Abs((enemy.transform.position - from).x), 9f, 10.5f);
		EngineHost.Seconds(1.5f);
		Assert.True(enemies[0] == null && enemy != null);

		// A hit: 100 points off, 2 seconds on, the text popped; another within 5 s counts nothing.
		float time = mission.missionTimer;
		EngineHost.Touch(Find("Body"), Find("GauntletHazard"), 6);
		EngineHost.Frame();
		Assert.Equal(-100, mission.info.thisRecord.score);
		Assert.Equal(time + 2.02f, mission.missionTimer, 3);
		Assert.Equal("- 100\nTime + 2.0", Find("TextPop3D(Clone)").GetComponent<TextMesh>().text);
		EngineHost.Part(Find("Body"), Find("GauntletHazard"));
		EngineHost.Touch(Find("Body"), Find("GauntletHazard"), 6);
		EngineHost.Seconds(1.6f);
		Assert.Equal(-100, mission.info.thisRecord.score);
		Assert.Null(Find("TextPop3D(Clone)"));

		Stand("FootLeft", "EndTrigger(Clone)#2", 1.2f);
		Assert.Null(GameLevel.instance.activeMission);
		// 30 a second of the 90 left at 7.73 (the hit's 2 s in), less the hit's 100.
		Assert.Equal(2468 - 100, mission.info.thisRecord.score);
		// The volumes stop; the last enemies fade out.
		EngineHost.Seconds(3);
		Assert.Empty(All<GauntletEnemy>());
		NoErrors();
	}

	[Fact]
	public void TheXAndTheTimeLimitFailTheMission()
	{
		Session.ToHub(Hubs.Hub1);
		Mission mission = Play(5);
		EngineHost.Click("X");
		EngineHost.Frames(2);
		Assert.Null(GameLevel.instance.activeMission);
		EngineHost.Seconds(1);
		Shows("Results:", "0");
		Assert.Contains("You need to score at least 100 points to pass this mission.  Try again!", EngineHost.ScreenText);
		Assert.DoesNotContain("Log: Achievement earned: 25", EngineHost.LogLines);

		// Retried, it runs out at its 30 seconds.
		EngineHost.Click("Retry");
		EngineHost.Frames(2);
		Assert.Same(mission, GameLevel.instance.activeMission);
		EngineHost.Seconds(29.9f);
		Assert.Same(mission, GameLevel.instance.activeMission);
		EngineHost.Seconds(0.2f);
		Assert.Null(GameLevel.instance.activeMission);
		Assert.False(mission.info.goalNormalComplete);
		Assert.DoesNotContain("Log: Achievement earned: 25", EngineHost.LogLines);
		NoErrors();
	}

	[Fact]
	public void AFailedRunIsRankedButNotKept()
	{
		// The Gauntlet hit once, then given up: its -100 gets its ranks, but the server keeps no
		// score of 0 or below, so the mission is not completed.
		Session.ToHub(Hubs.Hub1);
		Mission mission = Play(4);
		EngineHost.Touch(Find("Body"), Find("GauntletHazard"), 6);
		EngineHost.Frame();
		EngineHost.Click("X");
		EngineHost.Seconds(1);
		DataMissionScore record = mission.info.thisRecord;
		Assert.Equal((-100, 1, 1, 1), (record.score, record.rankPlayer, record.rankToday, record.rankAllTime));
		Assert.False(mission.info.completed);
		Assert.Empty(mission.info.scoresAllTime);
		NoErrors();
	}

	[Fact]
	public void BeatingTheGoalsUnlocksAndReturnToGameShowsTheHighlight()
	{
		Session.ToHub(Hubs.Hub1);
		Earlier(("12", 1500), ("13", 1500));
		Assert.Null(Find("HubTransporter(Clone)"));

		// Ring Run's 2,578 beats its goal and brings the hub's best to 5,578, over the 5,100 of
		// the normal goals: the arch and the transporter to Hub2 appear, both fresh, each
		// queueing its highlight.
		RingRun();
		Assert.NotNull(Find("UnlockedArch(Clone)"));
		GameObject transporter = Find("HubTransporter(Clone)");
		Assert.Equal(new Vector3(0, 0, -60), transporter.transform.position);
		Assert.Equal(Hubs.Hub2, transporter.GetComponent<HubTransporter>().destination);
		Assert.Equal(2, CameraQueue.Count());

		// The camera fades out, then looks at the arch with its text, then at the transporter.
		EngineHost.Click("Return to Game");
		EngineHost.Seconds(1.5f);
		Assert.Equal(CameraState.Objective, CameraControl.instance.state);
		Assert.Equal("New Unlock!", Camera.main.GetComponent<TextOverlay>().overlayText);
		Assert.InRange((Camera.main.transform.position - new Vector3(28, 0, 50)).magnitude, 0f, 10.01f);
		Shows("New Unlock!");
		EngineHost.Seconds(2);
		Assert.Contains("Log: Achievement earned: 31", EngineHost.LogLines);
		EngineHost.Seconds(5);
		Assert.InRange((Camera.main.transform.position - transporter.transform.position).magnitude, 0f, 10.01f);
		EngineHost.Seconds(5);
		Assert.Equal(CameraState.LockedHorizontalVariableVertical, CameraControl.instance.state);
		Assert.Equal(string.Empty, Camera.main.GetComponent<TextOverlay>().overlayText);
		Assert.Equal(0, CameraQueue.Count());
		NoErrors();
	}

	[Fact]
	public void HubListShowsTheTotalsAndPlaysACompletedMission()
	{
		Session.ToHub(Hubs.Hub1);
		Earlier(("11", 2100));
		// Return to Game while the panel still fades in closes it too.
		Stand("FootLeft", "HubListPad", 1.4f);
		Shows("Level Status", "Goal:", "GoalExpertIcon", "7,900", "GoalNormalIcon", "5,100",
			"5 missions are spread out over this area.  Complete each mission to unlock a passageway to a new level!",
			"Scores:", "0", "GoalUnfinishedIcon", "Fruit Basket", "0", "GoalUnfinishedIcon", "Platform Hop",
			"2,100", "GoalNormalIcon", "Ring Run", "Play", "0", "GoalUnfinishedIcon", "Test Flight",
			"0", "GoalUnfinishedIcon", "The Gauntlet", "2,100", "1 / 5", "GoalUnfinishedIconLarge",
			"Keep playing!  You're 3,000 points away from unlocking a new level.  Play more missions to increase score!",
			"Return to Game");
		Assert.False(CameraControl.instance.listenForMouse);
		EngineHost.Click("Return to Game");
		EngineHost.Seconds(1.5f);
		Assert.Null(Object.FindObjectOfType(typeof(MissionHubList)));
		Assert.True(CameraControl.instance.listenForMouse);

		Stand("FootLeft", "HubListPad", 2);
		EngineHost.Click("Play");
		EngineHost.Frames(2);
		Assert.Same(Mission("RingMission"), GameLevel.instance.activeMission);
		Assert.True((GameLevel.instance.bronto.transform.position - new Vector3(20, 2, 17)).magnitude < 0.1f);
		// A second click while the panel fades out starts nothing more.
		EngineHost.Click("Play");
		EngineHost.Seconds(1.5f);
		Assert.True(MissionSummary.instance == null);
		Assert.True(CameraControl.instance.listenForMouse);
		NoErrors();
	}
}
