// Stand-in for UnityEngine.Advertisements (Unity Ads): no ad is ever ready or shown here; Show
// answers Failed. Only a test may change readiness, through Advertisement.test_ready.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed = 0, Skipped = 1, Finished = 2 }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool test_ready;
		internal static void reset() { test_ready = false; }

		public static bool isSupported { get { return false; } }
		public static void Initialize(string gameId, bool testMode = false) { }
		public static bool IsReady(string placementId = null) { return test_ready; }
		public static void Show(string placementId = null, ShowOptions showOptions = null)
		{
			if (null != showOptions && null != showOptions.resultCallback) showOptions.resultCallback(ShowResult.Failed);
		}
	}
}
