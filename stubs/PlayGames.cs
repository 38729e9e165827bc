// Stand-in for the Play Games sign-in service (GooglePlayGames), written for this game: Activate makes
// it the active social platform; it signs in a local player with no credentials and keeps in memory
// the achievements and scores reported to it; its two screens print what they hold.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance;
		public bool authenticated;
		public Dictionary<string, double> achievements = new Dictionary<string, double> ();
		public Dictionary<string, long> scores = new Dictionary<string, long> ();

		public static PlayGamesPlatform Activate ()
		{
			Instance = new PlayGamesPlatform ();
			Social.Active = Instance;
			Console.WriteLine ("[Play Games] activated");
			return Instance;
		}

		public ILocalUser localUser {
			get { return this; }
		}

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine ("[Play Games] signed in: local player");
			callback (true);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			achievements [achievementID] = progress;
			Console.WriteLine ("[Play Games] achievement " + achievementID + ": " + progress + "%");
			callback (true);
		}

		/// <summary>
		/// A leaderboard keeps the best score reported to it.
		/// </summary>
		public void ReportScore (long score, string board, Action<bool> callback)
		{
			long best;
			scores.TryGetValue (board, out best);
			scores [board] = Math.Max (best, score);
			Console.WriteLine ("[Play Games] score " + score + " on " + board);
			callback (true);
		}

		public void ShowAchievementsUI ()
		{
			Console.WriteLine ("[Play Games] achievements screen: " + achievements.Count + " unlocked");
			foreach (var a in achievements) {
				Console.WriteLine ("  " + a.Key + " " + a.Value + "%");
			}
		}

		public void ShowLeaderboardUI ()
		{
			Console.WriteLine ("[Play Games] leaderboard screen");
			foreach (var s in scores) {
				Console.WriteLine ("  " + s.Key + " " + s.Value);
			}
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	internal static class Imported
	{
	}
}
