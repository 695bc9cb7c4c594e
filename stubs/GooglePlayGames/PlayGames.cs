// Stand-in for Google Play Games Services. No sign-in service or game server is reached: a local
// player signs in at once, and each leaderboard keeps its best reported score in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public LocalPlayer localUser { get; } = new LocalPlayer();

		public bool IsAuthenticated() => localUser.authenticated;

		public void Authenticate(Action<bool> callback)
		{
			localUser.authenticated = true;
			localUser.userName = "Player";
			callback(true);
		}

		/// <summary>
		/// Keeps the score if it beats the board's best; only a signed-in player can report.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (IsAuthenticated() && (!best.TryGetValue(board, out long b) || score > b))
				best[board] = score;
			callback(IsAuthenticated());
		}

		public void ShowLeaderboardUI(string board) => Console.WriteLine("leaderboard " + board + ": " + (best.TryGetValue(board, out long b) ? localUser.userName + " " + b : "no scores"));
	}
}

namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The player on this device, as the platform and Unity's Social.localUser show it.
	/// </summary>
	public class LocalPlayer
	{
		public bool authenticated;
		public string userName = "";
	}
}
