// Stand-in for Unity Ads (UnityEngine.Advertisements): a rewarded video that always plays to the end.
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
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Video played: " + placementId);
			options.resultCallback(ShowResult.Finished);
		}
	}
}
