// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): no ad is shown; the result is reported
// at once. Ready, and Finished, unless the host or a test sets otherwise.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady (string placementId)
		{
			return ready;
		}

		public static void Show (string placementId, ShowOptions options)
		{
			options.resultCallback (result);
		}
	}
}
