// Stand-in for the Unity engine: the ad network (every shown ad plays to the end)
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
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }
		public static bool IsReady(string placementId = null) => true;
		/// <summary>The ad plays to the end at once and reports Finished.</summary>
		public static void Show(string placementId = null, ShowOptions showOptions = null)
		{
			showOptions?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
