// Stand-in for Google Play Games (GooglePlayGames) and Unity's Social API (UnityEngine.Social,
// UnityEngine.SocialPlatforms): until PlayGamesPlatform.Activate the active platform is a local one that is
// unavailable; Play Games signs in a stand-in user and keeps the scores reported per leaderboard.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	// The platform a device without a game service has: nothing signs in, nothing is reported.
	public class LocalSocialPlatform : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			Debug.Log("Social: no game service available, sign-in failed");
			callback(false);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Social: no game service available, score " + score + " for " + board + " not reported");
			callback(false);
		}

		public void ShowLeaderboardUI() { Debug.Log("Social: no game service available, no leaderboard"); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new LocalSocialPlatform();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		bool signedIn;

		PlayGamesPlatform() { }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			Debug.Log("Play Games: signed in as the stand-in player");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.ContainsKey(board)) scores[board] = new List<long>();
			scores[board].Add(score);
			Debug.Log("Play Games: score " + score + " reported to " + board);
			callback(true);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Play Games: leaderboard" + (signedIn ? "" : " (not signed in)"));
			foreach (var board in scores)
				Debug.Log("  " + board.Key + ": " + string.Join(", ", board.Value.OrderByDescending(s => s)));
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	// Nothing here is called; a type is needed for the namespace to exist in the stand-in assembly.
	internal class ClientConfiguration { }
}
