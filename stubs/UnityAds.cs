// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that cannot be had here:
// a rewarded video is always ready, and showing it prints one line and plays it to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>
		/// This is always true here, unlike Unity Ads.
		/// </summary>
		public static bool IsReady(string placementId) => true;

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine($"[Unity Ads] {placementId} watched to the end");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
