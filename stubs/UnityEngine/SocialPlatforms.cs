// Stand-in for the Unity engine's UnityEngine.Social and UnityEngine.SocialPlatforms (no engine here): Social hands
// each call to Active, the platform a plugin activates (here PlayGamesPlatform.Activate); none is active before.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser => Active.localUser;

		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}
}
