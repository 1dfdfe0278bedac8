// Stand-in for the maker's game server, in-process: answers the scripts the game calls from the
// missions in missions.txt and the scores, game logs and achievements kept for the run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public class EvvivanServer
{
	private class Score
	{
		public string missionID;
		public string user;
		public int score;
		public int rawScore;
		public float time;
		public DateTime day;
	}
	
	// Each mission's row; the header names the MissionInfo field of each column after the id.
	private string[] header;
	private Dictionary<string, string[]> missions = new Dictionary<string, string[]>();
	private List<Score> scores = new List<Score>();
	internal Dictionary<string, List<string>> gameLogs = new Dictionary<string, List<string>>();
	private HashSet<string> achievements = new HashSet<string>();
	
	private const int listLength = 10;
	
	public EvvivanServer()
	{
		using (StreamReader reader = new StreamReader(typeof(EvvivanServer).Assembly.GetManifestResourceStream("missions.txt")))
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				if (line.Trim() == string.Empty || line.StartsWith("#")) continue;
				string[] columns = line.Split('\t');
				if (header == null) header = columns;
				else missions[columns[0]] = columns;
			}
		}
	}
	
	// Line 0 of an answer is "OK", or "ERROR" with the reason on line 1.
	public string Answer(string script, Dictionary<string, string> fields, string user)
	{
		switch (script)
		{
		case "jetpack_get_missions": return GetMissions(fields["missionList"], user);
		case "jetpack_new_missionscore": return NewMissionScore(fields, user);
		case "player_new_game": return NewGame();
		case "player_game_log": return GameLog(fields["gamelogid"], fields["scorelog"]);
		case "player_achievement": return Achievement(fields["achievement"], user);
		}
		return "ERROR\nunknown script " + script;
	}
	
	// For each requested id: MISSION, the "m." fields, the player's, all-time and today's scores
	// best first, each score a SCOREDATA line and its "s." fields, then ENDMISSION.
	private string GetMissions(string missionList, string user)
	{
		string answer = "OK";
		DateTime today = DateTime.Now.Date;
		foreach (string id in missionList.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] row;
			if (!missions.TryGetValue(id, out row)) continue;
			answer += "\nMISSION\t" + id;
			for (int c = 1; c < header.Length; c++)
				answer += "\nm." + header[c] + "\t" + row[c];
			answer += ScoreList("user", s => s.missionID == id && s.user == user);
			answer += ScoreList("alltime", s => s.missionID == id);
			answer += ScoreList("daily", s => s.missionID == id && s.day == today);
			answer += "\nENDMISSION\t" + id;
		}
		return answer;
	}
	
	private string ScoreList(string type, Func<Score, bool> which)
	{
		string lines = "\nSCORES\t" + type;
		foreach (Score s in scores.Where(which).OrderByDescending(s => s.score).Take(listLength))
		{
			lines += "\nSCOREDATA\t";
			lines += "\ns.userName\t" + s.user;
			lines += "\ns.score\t" + s.score;
			lines += "\ns.rawScore\t" + s.rawScore;
			lines += "\ns.time\t" + s.time.ToString(CultureInfo.InvariantCulture);
		}
		return lines;
	}
	
	// Stores the score, unless it is 0 or below (a failed run's); lines 1 to 3 are its rank among
	// the player's, today's and all scores.
	private string NewMissionScore(Dictionary<string, string> fields, string user)
	{
		Score score = new Score();
		score.missionID = fields["scoreData.missionID"];
		if (!missions.ContainsKey(score.missionID)) return "ERROR\nunknown mission " + score.missionID;
		score.user = user;
		score.score = int.Parse(fields["scoreData.score"], CultureInfo.InvariantCulture);
		score.rawScore = int.Parse(fields["scoreData.rawScore"], CultureInfo.InvariantCulture);
		score.time = float.Parse(fields["scoreData.time"], CultureInfo.InvariantCulture);
		score.day = DateTime.Now.Date;
		if (score.score > 0) scores.Add(score);
		
		List<Score> better = scores.Where(s => s.missionID == score.missionID && s.score > score.score).ToList();
		return "OK"
			+ "\n" + (1 + better.Count(s => s.user == user))
			+ "\n" + (1 + better.Count(s => s.day == score.day))
			+ "\n" + (1 + better.Count);
	}
	
	private string NewGame()
	{
		string id = (gameLogs.Count + 1).ToString();
		gameLogs[id] = new List<string>();
		return "OK\n" + id;
	}
	
	// Keeps each level's score log under its game.
	private string GameLog(string gameLogID, string scoreLog)
	{
		List<string> log;
		if (!gameLogs.TryGetValue(gameLogID, out log)) return "ERROR\nunknown game log " + gameLogID;
		log.Add(scoreLog);
		return "OK\n" + log.Count;
	}
	
	// Line 1 is 1 when the player earns it now, 0 when it was already recorded.
	private string Achievement(string id, string user)
	{
		return "OK\n" + (achievements.Add(user + "\t" + id) ? "1" : "0");
	}
}
