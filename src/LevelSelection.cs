/*
 * Level-select screen. `Start` locks each level past the stored progress, and the buttons load a
 * level, go back, start an unlock purchase or play a rewarded ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class LevelSelection : MonoBehaviour {

	public GameObject[] Locks;
	public GameObject Loading;
	public GameObject LevelLcocked;
	public int TotalLevels;

	// Use this for initialization
	void Start () {
		Loading.SetActive (false);
		LevelLcocked.SetActive (false);
		// Stores the level count set on this component so other scenes can read it.
		PlayerPrefs.SetInt ("TotalLevels", TotalLevels);
		if (!PlayerPrefs.HasKey ("LevelNo")) {
			PlayerPrefs.SetInt ("LevelNo", 0);
		}
		if (!PlayerPrefs.HasKey ("CurrentLevel")) {
			PlayerPrefs.SetInt ("CurrentLevel", 0);
		}
		// A lock is shown only when its index is above "CurrentLevel". For example, with
		// CurrentLevel 2, locks 0 to 2 are hidden and 3 onward are shown.
		for (int i = 0; i < Locks.Length; i++) {
			if (i > PlayerPrefs.GetInt("CurrentLevel")) {
				Locks [i].SetActive (true);
			} else {
				Locks [i].SetActive (false);
			}
		}
	}

	public void WatchVideo()
	{
		Debug.Log ("Watch Video is called");
		ShowUnityRewardedAd();
	}

	/// <summary>
	/// Plays a Vungle ad when one is available and sets the shared `rewardedAd` flag. When none is
	/// available, nothing happens.
	/// </summary>
	void ShowVungleRewardedAd () {
		if (Vungle.isAdvertAvailable ()) {
			Vungle.playAd(true, "TestTag", 6);
			InitializeVungle.rewardedAd = true;
		} else {
			//No Ad Available
		}
	}

	/// <summary>
	/// Unity Ads is tried first, and only when its rewardedVideo placement is not ready does the
	/// Vungle path run.
	/// </summary>
	void ShowUnityRewardedAd () {
		if (Advertisement.IsReady ("rewardedVideo")) {
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show("rewardedVideo", options);
		} else {
			ShowVungleRewardedAd();
		}
	}

	private void HandleShowResult(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			// Only a finished Unity ad adds 50 to "Coins"; skipped and failed ads give nothing.
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 50);
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
	public void LevelClick (int no)
	{
		// "LevelNo" is written before the GamePlay scene loads.
		PlayerPrefs.SetInt ("LevelNo", no);
		Loading.SetActive (true);
		Application.LoadLevel ("GamePlay");
	}

	public void LockClick()
	{
		LevelLcocked.SetActive (true);
		// `Invoke` looks up `SetLock` by name, so renaming that method stops the message from
		// hiding after 1 second.
		Invoke ("SetLock", 1);
	}
	public void SetLock()
	{
		LevelLcocked.SetActive (false);
	}
	public void UnlockAll ()
	{
		// Needs a scene object named "OpenIAB" with an `InAppBtn`; if it is missing, `Find`
		// returns null and this line throws.
		GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("thispremium_pack");
	}
	public void BackClick()
	{
		Loading.SetActive (true);
		Application.LoadLevel ("MainMenu");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
