// The server stand-in's answers read back by MissionManager.GetMissionData: the missions of the data
// file, then scores sent the game's way (SendScoreData) and the reload that follows.
using UnityEngine;
using Xunit;

public class MissionDataTests
{
	[Fact]
	public void MissionsLoadAndScoresComeBackRanked()
	{
		Mission basket = null, flight = null;
		EngineHost.Reset();
		EngineHost.RegisterLevel(0, "Test", () =>
		{
			var services = new GameObject("Global");
			services.AddComponent<Messenger>();
			services.AddComponent<Evvivan>();
			// Only its instance: Mission.Update asks it for the active mission.
			new GameObject("Level").AddComponent<GameLevel>().enabled = false;
			new GameObject("Missions").AddComponent<MissionManager>();
			basket = new GameObject("Basket").AddComponent<Mission>();
			basket.missionID = "13";
			flight = new GameObject("Flight").AddComponent<Mission>();
			flight.missionID = "15";
		});
		EngineHost.LoadFirstLevel();
		for (int i = 0; i < 10 && !MissionManager.instance.initialLoadComplete; i++) EngineHost.Frame();
		Assert.True(MissionManager.instance.initialLoadComplete);

		MissionInfo info = basket.info;
		Assert.True(basket.loaded && flight.loaded);
		Assert.Equal("Fruit Basket", info.name);
		Assert.Equal("Gather every item that appears.\nThe last one finishes the mission.", info.description);
		Assert.Equal(800, info.goalNormal);
		Assert.Equal(1500, info.goalExpert);
		Assert.Equal(120f, info.maxTime);
		Assert.Equal(20, info.scorePerSecond);
		Assert.Equal("Test Flight", flight.info.name);
		Assert.Empty(info.scoresUser);
		Assert.False(info.completed);

		// A finished run's record, sent as the mission end sends it; the reload follows.
		DataMissionScore Send(int score)
		{
			basket.info.ResetScore();
			basket.info.thisRecord.score = score;
			MissionManager.instance.StartCoroutine(MissionManager.instance.SendScoreData(basket));
			EngineHost.Frames(3);
			return basket.info.thisRecord;
		}

		// Equal to the normal goal: completed, but the goal is not beaten.
		DataMissionScore first = Send(800);
		Assert.Equal((1, 1, 1), (first.rankPlayer, first.rankToday, first.rankAllTime));
		Assert.True(first.webSaved);
		Assert.True(basket.info.completed);
		Assert.False(basket.info.goalNormalComplete);

		// Another player's better score, then the guest's second.
		Evvivan.instance.SignOut();
		Send(1600);
		Evvivan.instance.SignInGuest();
		DataMissionScore second = Send(1200);
		Assert.Equal((1, 2, 2), (second.rankPlayer, second.rankToday, second.rankAllTime));

		info = basket.info;
		Assert.Equal(new[] { 1200, 800 }, System.Array.ConvertAll(info.scoresUser, s => s.score));
		Assert.Equal(new[] { 1600, 1200, 800 }, System.Array.ConvertAll(info.scoresAllTime, s => s.score));
		Assert.Equal("Guest", info.scoresUser[0].userName);
		Assert.True(info.goalNormalComplete);
		Assert.False(info.goalExpertComplete);
		Assert.DoesNotContain(EngineHost.LogLines, l => l.StartsWith("Error:") || l.Contains("not web-loaded"));
	}
}
