// Stand-in for the Google Play Games plugin's GooglePlayGames and GooglePlayGames.BasicApi (no Play services here):
// Activate makes it Social.Active; Authenticate signs the local player in; ReportScore keeps each board's best
// score (Scores, for tests) and answers true; ShowLeaderboardUI prints the boards; SignOut signs out.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		/// <summary>Each board's best reported score, by board id; kept for the run (tests may clear it).</summary>
		public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		public ILocalUser localUser => user;

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!Scores.TryGetValue(board, out long best) || score > best) Scores[board] = score;
			callback(true);
		}

		public void ShowLeaderboardUI()
		{
			foreach (var s in Scores) Debug.Log("Leaderboard " + s.Key + ": " + s.Value);
		}

		public void SignOut() => user.authenticated = false;
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	// The scripts only import this namespace; this type keeps it present.
	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
}
