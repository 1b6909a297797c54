// Stand-in for Unity Ads (ads are not rebuilt): every ad is ready and is watched to the end.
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
		public static bool IsReady(string placementId = null) { return true; }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Unity Ads: ad '" + placementId + "' watched to the end");
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
