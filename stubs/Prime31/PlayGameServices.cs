// Stands in for Prime31's Google Play Game Services plugin (namespace Prime31): leaderboards only, kept in memory.
// submitScore keeps each player's best score per leaderboard (the player is PlayGameServices.playerName, which the host may set);
// loads answer through the GPGManager events at the next frame (EngineHost.BeforeUpdate), as the plugin's callbacks arrive
// later than the call. Scores, pending answers and the GPGManager listeners are cleared on EngineHost.OnReset.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum GPGLeaderboardTimeScope
	{
		Today = 1,
		ThisWeek = 2,
		AllTime = 3
	}

	public class GPGScore
	{
		public string displayName;
		public long rank;
		public long value;
	}

	public static class GPGManager
	{
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;
#pragma warning disable 67 // submitting and loading never fail here
		public static event Action<string, string> submitScoreFailedEvent;
		public static event Action<string, string> loadScoresFailedEvent;
#pragma warning restore 67
		public static event Action<GPGScore> loadCurrentPlayerLeaderboardScoreSucceededEvent;
		public static event Action<string, string> loadCurrentPlayerLeaderboardScoreFailedEvent;

		internal static void SubmitScoreSucceeded(string id, Dictionary<string, object> extras) { if (submitScoreSucceededEvent != null) submitScoreSucceededEvent(id, extras); }
		internal static void LoadScoresSucceeded(List<GPGScore> scores) { if (loadScoresSucceededEvent != null) loadScoresSucceededEvent(scores); }
		internal static void LoadPlayerScoreSucceeded(GPGScore score) { if (loadCurrentPlayerLeaderboardScoreSucceededEvent != null) loadCurrentPlayerLeaderboardScoreSucceededEvent(score); }
		internal static void LoadPlayerScoreFailed(string id, string error) { if (loadCurrentPlayerLeaderboardScoreFailedEvent != null) loadCurrentPlayerLeaderboardScoreFailedEvent(id, error); }
		// On a reset the listeners of the destroyed objects go (a reset sends them no OnDisable).
		internal static void Clear()
		{
			submitScoreSucceededEvent = null; loadScoresSucceededEvent = null; submitScoreFailedEvent = null; loadScoresFailedEvent = null;
			loadCurrentPlayerLeaderboardScoreSucceededEvent = null; loadCurrentPlayerLeaderboardScoreFailedEvent = null;
		}
	}

	public static class PlayGameServices
	{
		// Host: the signed-in player's display name.
		public static string playerName = "Player";

		// leaderboard id -> player name -> best score
		static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
		static readonly List<Action> pending = new List<Action>();

		static PlayGameServices()
		{
			EngineHost.BeforeUpdate += Answer;
			EngineHost.OnReset += () =>
			{
				boards.Clear();
				pending.Clear();
				GPGManager.Clear();
			};
		}

		public static void submitScore(string leaderboardId, long score)
		{
			submitScore(leaderboardId, score, string.Empty);
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			Dictionary<string, long> board;
			if (!boards.TryGetValue(leaderboardId, out board))
			{
				board = new Dictionary<string, long>();
				boards[leaderboardId] = board;
			}
			long best;
			bool newBest = !board.TryGetValue(playerName, out best) || score > best;
			if (newBest) board[playerName] = score;
			Dictionary<string, object> extras = new Dictionary<string, object>();
			extras["leaderboardId"] = leaderboardId;
			extras["score"] = score;
			extras["newBest"] = newBest;
			pending.Add(() => GPGManager.SubmitScoreSucceeded(leaderboardId, extras));
		}

		// The board's scores, best first (rank 1); an empty list when nobody has scored on it.
		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
		{
			List<GPGScore> scores = Ranked(leaderboardId);
			pending.Add(() => GPGManager.LoadScoresSucceeded(scores));
		}

		// The player's score on the board, or loadCurrentPlayerLeaderboardScoreFailedEvent(id, "no score").
		public static void loadCurrentPlayerLeaderboardScore(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial)
		{
			GPGScore mine = Ranked(leaderboardId).Find(s => s.displayName == playerName);
			if (mine != null) pending.Add(() => GPGManager.LoadPlayerScoreSucceeded(mine));
			else pending.Add(() => GPGManager.LoadPlayerScoreFailed(leaderboardId, "no score"));
		}

		static List<GPGScore> Ranked(string leaderboardId)
		{
			List<GPGScore> scores = new List<GPGScore>();
			Dictionary<string, long> board;
			if (!boards.TryGetValue(leaderboardId, out board)) return scores;
			foreach (KeyValuePair<string, long> entry in board)
				scores.Add(new GPGScore { displayName = entry.Key, value = entry.Value });
			scores.Sort((a, b) => b.value != a.value ? b.value.CompareTo(a.value) : string.CompareOrdinal(a.displayName, b.displayName));
			for (int i = 0; i < scores.Count; i++) scores[i].rank = i + 1;
			return scores;
		}

		static void Answer()
		{
			if (pending.Count == 0) return;
			Action[] now = pending.ToArray();
			pending.Clear();
			foreach (Action answer in now) answer();
		}
	}
}
