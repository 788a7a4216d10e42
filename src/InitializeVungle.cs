using UnityEngine;

/// <summary>
/// Starts Vungle and pays for its rewarded ads when they end.
/// </summary>
public class InitializeVungle : MonoBehaviour {
	// Set by LevelSelection and ShowVungle before an ad plays; cleared when it ends.
	public static bool rewardedAd ;
	public static bool simpleAd ;
	private static bool registered ;

	void Start () {
		Vungle.init ("idYOUR_APP_ID", "idYOUR_APP_ID");
		// Registered once, so a reloaded scene does not pay twice.
		if (!registered) {
			registered = true;
			Vungle.onAdFinishedEvent += AdFinished;
		}
	}

	static void AdFinished (AdFinishedEventArgs args) {
		// The same 50 coins as LevelSelection's Unity rewarded ad, for a completed view only.
		if (rewardedAd && args.IsCompletedView) {
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 50);
			PlayerPrefs.Save ();
		}
		rewardedAd = false;
		simpleAd = false;
	}
}
