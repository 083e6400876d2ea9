// Stand-in for the Unity engine: the ad network (every shown ad plays to the end)
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>The ad plays to the end at once and reports Finished.</summary>
		public static void Show(string placementId, ShowOptions showOptions)
		{
			showOptions?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
