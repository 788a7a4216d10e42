/*
 * Survives scene loads and plays Vungle ads; rewarded requests fall back to a WatchVideoHandler
 * object's Unity ad when Vungle has none ready.
 */
using UnityEngine;

public class ShowVungle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowAd()
	{
		// The flag is set before playing here, while the rewarded path sets its flag after.
		InitializeVungle.simpleAd = true;
		Vungle.playAd(false,string.Empty,6);
	}

	public void ShowRewarded()
	{
		if (Vungle.isAdvertAvailable()){
			ShowVungleRewardedAd();
		}else{
			ShowUnityRewardedAd();
		}
	}
	
	void ShowVungleRewardedAd()
	{
		Vungle.playAd(true,"TestTag",6);
		InitializeVungle.rewardedAd = true;
	}



	void ShowUnityRewardedAd()
	{
		GameObject.Find("WatchVideoHandler").SendMessage("ShowUnityRewardedAd");
	}
}
