// Stand-in for Google Play Games (GooglePlayGames), a sign-in and leaderboard service that cannot be had here:
// each request prints one line saying what was asked.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		/// <summary>
		/// This only prints and sets no platform for Social.
		/// </summary>
		public static void Activate() { Console.WriteLine("[Play Games] platform activated"); }

		public void ShowLeaderboardUI(string leaderboardId) { Console.WriteLine($"[Play Games] leaderboard {leaderboardId} screen opened"); }
	}
}

namespace GooglePlayGames.BasicApi { }
