// Stand-in for the Google Play Games plug-in (GooglePlayGames): the leaderboard screen logs the scores kept by
// Social.ReportScore for that board. The other types are only named by the plug-in's own files in src/.
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public void ShowLeaderboardUI(string leaderboardId) =>
			Debug.Log("Leaderboard " + leaderboardId + ": " + string.Join(", ", Social.scores.TryGetValue(leaderboardId, out List<long> s) ? s : new List<long>()));
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration { }
	public class PlayerStats { }
	public enum CommonStatusCodes { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.OurUtils
{
	// Only imported by src/; a namespace exists for the compiler once it holds a type.
	internal static class Namespace { }
}
