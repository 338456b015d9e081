// Stand-in for the engine's ads service (UnityEngine.Advertisements): a video is always ready; showing it logs and
// reports Finished, or the result a test sets.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		internal static ShowResult nextResult = ShowResult.Finished;

		/// <summary>The stand-in's own, for tests: the result the next videos report.</summary>
		public static void SetResultForTests(ShowResult result) => nextResult = result;

		public static bool IsReady() => true;

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Video ad shown: " + nextResult);
			options.resultCallback(nextResult);
		}
	}
}
