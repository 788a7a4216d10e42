// Stand-in for the Vungle ads plug-in: no ad network here. An ad is available once Vungle is initialized,
// unless the host sets adAvailable; playAd ends the ad at once and, on the next frame, reports a completed
// view (unless the host sets completedView) through a VungleManager object, as the plug-in's does.
using System;
using UnityEngine;

public class AdFinishedEventArgs
{
	public bool IsCompletedView { get; internal set; }
}

public static class Vungle
{
	public static bool adAvailable = true, completedView = true;
	static bool initialized;

	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	public static void init (string androidAppId, string iosAppId)
	{
		initialized = true;
	}

	public static bool isAdvertAvailable ()
	{
		return initialized && adAvailable;
	}

	public static void playAd (bool incentivized, string user, int orientation)
	{
		GameObject manager = new GameObject ("VungleManager");
		UnityEngine.Object.DontDestroyOnLoad (manager);
		manager.AddComponent<VungleManager> ().ended = new AdFinishedEventArgs { IsCompletedView = completedView };
	}

	internal class VungleManager : MonoBehaviour
	{
		internal AdFinishedEventArgs ended;

		void Start ()
		{
			if (onAdFinishedEvent != null)
				onAdFinishedEvent (ended);
			Destroy (gameObject);
		}
	}
}
