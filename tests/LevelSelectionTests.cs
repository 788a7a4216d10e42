/*
 * Drives the level selection scene through LevelSelection and the ad and purchase helpers that sit
 * beside it. Selection composes the objects, Engine.Frame runs their Start, and the tests then
 * call button handlers and check locks, PlayerPrefs, the loaded scene and coin totals. Ad and
 * purchase outcomes are set through static fields on Advertisement, Vungle and OpenIAB, which
 * SceneTest restores before every test. Each check on a scene change follows an Engine.Frame after
 * the load request.
 */
using System;
using OnePF;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelSelectionTests : SceneTest
{
	/// <summary>The level selection scene: three levels, Vungle and the purchase button.</summary>
	static LevelSelection Selection ()
	{
		// The name matters: tests look the selection up as WatchVideoHandler and check that it is
		// gone after a scene change.
		LevelSelection selection = Make ("WatchVideoHandler").AddComponent<LevelSelection> ();
		selection.TotalLevels = 3;
		// Locks[i] is active while level i is locked.
		selection.Locks = new[] { Make ("Lock1"), Make ("Lock2"), Make ("Lock3") };
		selection.Loading = Make ("Loading");
		selection.LevelLcocked = Make ("LevelLocked");
		Make ("Vungle").AddComponent<InitializeVungle> ();
		Make ("OpenIAB").AddComponent<InAppBtn> ();
		return selection;
	}

	static bool[] Locked (LevelSelection selection)
	{
		return Array.ConvertAll (selection.Locks, l => l.activeSelf);
	}

	[Fact]
	public void FirstRunLocksAllButTheFirstLevelAndOpensTheChosenOne ()
	{
		LevelSelection selection = Selection ();
		Engine.Frame ();
		// With no saved progress only level 0 is open, and Start is expected to write LevelNo 0, a
		// CurrentLevel key and TotalLevels 3.
		Assert.Equal (new[] { false, true, true }, Locked (selection));
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelNo"));
		Assert.True (PlayerPrefs.HasKey ("CurrentLevel"));
		Assert.Equal (3, PlayerPrefs.GetInt ("TotalLevels"));
		Assert.False (selection.Loading.activeSelf);

		// The locked notice stays up just under a second: it is still shown at 0.98 s and hidden
		// by 1.02 s.
		selection.LockClick ();
		Assert.True (selection.LevelLcocked.activeSelf);
		Engine.Run (0.98f);
		Assert.True (selection.LevelLcocked.activeSelf);
		Engine.Run (0.04f);
		Assert.False (selection.LevelLcocked.activeSelf);

		// Choosing level 0 shows Loading at once. On the next frame it loads GamePlay, which
		// removes the selection's object.
		selection.LevelClick (0);
		Assert.True (selection.Loading.activeSelf);
		Engine.Frame ();
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelNo"));
		Assert.Null (GameObject.Find ("WatchVideoHandler"));
	}

	[Fact]
	public void SavedProgressOpensLevelsUpToItAndBackGoesToTheMainMenu ()
	{
		// CurrentLevel 1 opens levels 0 and 1, leaving only the third locked.
		PlayerPrefs.SetInt ("CurrentLevel", 1);
		PlayerPrefs.SetInt ("LevelNo", 1);
		LevelSelection selection = Selection ();
		Engine.Frame ();
		Assert.Equal (new[] { false, false, true }, Locked (selection));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelNo"));
		selection.BackClick ();
		Engine.Frame ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RewardedVideoPaysOnlyAFinishedViewAndFallsBackToVungle ()
	{
		LevelSelection selection = Selection ();
		Engine.Frame ();
		// A finished Unity Ads view pays 50 coins; skipped and failed views pay nothing.
		selection.WatchVideo ();
		Assert.Equal (50, PlayerPrefs.GetInt ("Coins"));
		Advertisement.result = ShowResult.Skipped;
		selection.WatchVideo ();
		Advertisement.result = ShowResult.Failed;
		selection.WatchVideo ();
		Assert.Equal (50, PlayerPrefs.GetInt ("Coins"));

		// When Unity Ads isn't ready, the video goes to Vungle instead. Its completed view arrives
		// a frame later through the VungleManager object, pays another 50 and clears rewardedAd.
		Advertisement.ready = false;
		selection.WatchVideo ();
		Engine.Frame ();
		Assert.Equal (100, PlayerPrefs.GetInt ("Coins"));
		Assert.False (InitializeVungle.rewardedAd);
	}

	[Fact]
	public void ShowVunglePlaysRewardedOrInterstitialAdsAndSurvivesSceneLoads ()
	{
		Selection ();
		ShowVungle show = Make ("ShowVungle").AddComponent<ShowVungle> ();
		Engine.Frame ();
		// InitializeVungle's Start has initialized Vungle, so ShowRewarded plays a Vungle ad and
		// pays on the following frame. A view that isn't completed pays nothing but still clears
		// rewardedAd.
		show.ShowRewarded ();
		Engine.Frame ();
		Assert.Equal (50, PlayerPrefs.GetInt ("Coins"));
		Vungle.completedView = false;
		show.ShowRewarded ();
		Engine.Frame ();
		Assert.Equal (50, PlayerPrefs.GetInt ("Coins"));
		Assert.False (InitializeVungle.rewardedAd);

		// With no Vungle ad available, ShowRewarded turns to Unity Ads, which pays at once.
		Vungle.adAvailable = false;
		Advertisement.result = ShowResult.Finished;
		show.ShowRewarded ();
		Assert.Equal (100, PlayerPrefs.GetInt ("Coins"));

		Vungle.adAvailable = true;
		// An interstitial sets simpleAd until Vungle reports the ad finished, and it pays no
		// coins.
		show.ShowAd ();
		Assert.True (InitializeVungle.simpleAd);
		Engine.Frame ();
		Assert.False (InitializeVungle.simpleAd);
		Assert.Equal (100, PlayerPrefs.GetInt ("Coins"));

		// ShowVungle outlives a scene load, while the selection's object does not.
		Application.LoadLevel ("GamePlay");
		Engine.Frame ();
		Assert.True (show);
		Assert.Null (GameObject.Find ("WatchVideoHandler"));
	}

	[Fact]
	public void UnlockAllChangesNothingUnpaidAndOpensEveryLevelWhenPaid ()
	{
		// Registering a builder lets LoadLevel rebuild the selection, so the test can tell a
		// reload apart from the same object staying.
		Engine.scenes ["LevelSelection"] = () => Selection ();
		Application.LoadLevel ("LevelSelection");
		Engine.Frame ();
		Engine.Frame ();
		LevelSelection selection = GameObject.Find ("WatchVideoHandler").GetComponent<LevelSelection> ();
		// Without payment, UnlockAll keeps the same component, leaves the locks unchanged and
		// writes no RemoveAds key.
		selection.UnlockAll ();
		Engine.Frame ();
		Assert.Same (selection, GameObject.Find ("WatchVideoHandler").GetComponent<LevelSelection> ());
		Assert.Equal (new[] { false, true, true }, Locked (selection));
		Assert.False (PlayerPrefs.HasKey ("RemoveAds"));

		// A paid purchase sets CurrentLevel to the last index, 2, and RemoveAds to 1, then reloads
		// the scene. The old component is destroyed and the rebuilt one shows every lock off.
		OpenIAB.paysForTest = true;
		selection.UnlockAll ();
		Engine.Frame ();
		Engine.Frame ();
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("RemoveAds"));
		Assert.False (selection);
		selection = GameObject.Find ("WatchVideoHandler").GetComponent<LevelSelection> ();
		Assert.Equal (new[] { false, false, false }, Locked (selection));
	}

	[Fact]
	public void RatingOfferShowsOnlyWhenTheListAllowsItAndPaysOnce ()
	{
		GameObject offer = Hidden ("IncentiveRating");
		IncentiveRate rate = offer.AddComponent<IncentiveRate> ();
		// Without CanshowCustomPopup set to "YES" the offer stays hidden. A second CheckRating
		// made after setting it shows the offer.
		Make ("CheckRating").AddComponent<CheckRating> ().incentiveRating = offer;
		Engine.Frame ();
		Assert.False (offer.activeSelf);

		PlayerPrefs.SetString ("CanshowCustomPopup", "YES");
		Make ("CheckRating").AddComponent<CheckRating> ().incentiveRating = offer;
		Engine.Frame ();
		Assert.True (offer.activeSelf);
		// Rating opens the store page, sets AlreadyRated, adds 1000 to coincollected (5 becomes
		// 1005) and hides the offer.
		PlayerPrefs.SetInt ("coincollected", 5);
		rate.Clicked ();
		Assert.Equal ("https://itunes.apple.com/app/idYOUR_APP_ID", Application.openedURL);
		Assert.Equal (1, PlayerPrefs.GetInt ("AlreadyRated"));
		Assert.Equal (1005, PlayerPrefs.GetInt ("coincollected"));
		Assert.False (offer.activeSelf);
	}
}
