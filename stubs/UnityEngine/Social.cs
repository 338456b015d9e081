// Stand-in for the engine's Social API (UnityEngine, UnityEngine.SocialPlatforms): a local player signs in at once,
// and reported scores are kept per leaderboard id.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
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
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Signed in as the local player");
				callback(true);
			}
		}

		static LocalUser user = new LocalUser();

		/// <summary>Scores reported, per leaderboard id.</summary>
		public static readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

		public static ILocalUser localUser => user;

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.ContainsKey(board)) scores[board] = new List<long>();
			scores[board].Add(score);
			callback(true);
		}

		internal static void Reset()
		{
			user = new LocalUser();
			scores.Clear();
		}
	}
}
