// The start: plays the engine's part. It composes the game's two scenes in code, as their scene files
// would, then plays from the level selection through level 1 and back, one line a step on standard output.
using System;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static GameObject Make (string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject made = new GameObject (name) { tag = tag };
		made.transform.parent = parent == null ? null : parent.transform;
		return made;
	}

	static GameObject Hidden (string name)
	{
		GameObject made = Make (name);
		made.SetActive (false);
		return made;
	}

	static T Find<T> (string name)
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	static void LevelSelectionScene ()
	{
		LevelSelection selection = Make ("WatchVideoHandler").AddComponent<LevelSelection> ();
		selection.TotalLevels = 3;
		selection.Locks = new[] { Make ("Lock1"), Make ("Lock2"), Make ("Lock3") };
		selection.Loading = Make ("Loading");
		selection.LevelLcocked = Make ("LevelLocked");
		Make ("GetLink").AddComponent<GetLink> ();
		Make ("MoreGamesForMenu").AddComponent<Image> ().gameObject.AddComponent<MoreGamesForMenu> ();
		GameObject offer = Hidden ("IncentiveRating");
		offer.AddComponent<IncentiveRate> ();
		Make ("CheckRating").AddComponent<CheckRating> ().incentiveRating = offer;
		Make ("OpenIAB").AddComponent<InAppBtn> ();
		Make ("ShowVungle").AddComponent<ShowVungle> ();
		Make ("InitializeVungle").AddComponent<InitializeVungle> ();
	}

	static void GamePlayScene ()
	{
		GamePlay gamePlay = Make ("GamePlay").AddComponent<GamePlay> ();
		string[] help = { "Hit the principal with three balls", "Beat the oranges", "Get past the watchman" };
		gamePlay.LevelsInfo = help.Select ((text, i) => new LevelInfo { LevelText = text, Level = Make ("Level" + (i + 1)) }).ToArray ();
		gamePlay.LevelCompleteScreen = Hidden ("LevelComplete");
		gamePlay.LevelFailedScreen = Hidden ("LevelFailed");
		foreach (GameObject screen in new[] { gamePlay.LevelCompleteScreen, gamePlay.LevelFailedScreen })
			Make ("MoreGamesForEnd", "Untagged", screen).AddComponent<Image> ().gameObject.AddComponent<MoreGamesForEnd> ().itemNumber = 1;
		LevelHelp levelHelp = Make ("LevelHelp").AddComponent<LevelHelp> ();
		levelHelp.gamePlay = gamePlay;
		levelHelp.LevelNo = levelHelp.gameObject.AddComponent<Text> ();
		levelHelp.LevelHelpText = Make ("LevelHelpText").AddComponent<Text> ();
		levelHelp.time = 0.02f;
		foreach (string sound in new[] { "C11", "C12", "Throw1" })
			Make (sound, sound).AddComponent<AudioSource> ();
		GameObject level = gamePlay.LevelsInfo [0].Level;
		GameObject player = gamePlay.SelectedCar = Make ("Player", "Player", level);
		player.transform.position = new Vector3 (8, 0, 0);
		Make ("Camera").AddComponent<SmoothFollow> ();
		GameObject palm = Make ("Hand", "Untagged", player);
		GameObject[] balls = new GameObject[3];
		for (int i = 0; i < balls.Length; i++) {
			balls [i] = Make ("Ball" + (i + 1), "ball", palm);
			balls [i].SetActive (i == 0);
			balls [i].AddComponent<Rigidbody> ().isKinematic = true;
			balls [i].AddComponent<Collider> ().isTrigger = true;
			balls [i].AddComponent<orangescript> ().handbone = palm.transform;
		}
		player.AddComponent<throwball> ();
		assetEnable hand = player.AddComponent<assetEnable> ();
		hand.abc = balls [0];
		hand.NextBalls = balls.Skip (1).ToArray ();
		GameObject principal = Make ("Principal", "Enemy", level);
		principal.AddComponent<Animator> ();
		principal.AddComponent<splineMove> ().enabled = false;
		PrincipalMoveMent patrol = principal.AddComponent<PrincipalMoveMent> ();
		patrol.PositionA = Make ("PositionA", "Untagged", level).transform;
		patrol.PositionB = Make ("PositionB", "Untagged", level).transform;
		patrol.PositionB.position = new Vector3 (0, 0, 6);
		patrol.QuestionMark = Make ("QuestionMark", "Untagged", level);
		patrol.ArrowAppear = Hidden ("Arrow");
		patrol.gameplay = gamePlay;
		patrol.NoOfHits = balls.Length;
	}

	static string Locks ()
	{
		return string.Join (" ", Find<LevelSelection> ("WatchVideoHandler").Locks.Select (l => l.activeSelf ? "locked" : "open"));
	}

	static int Icon (string name)
	{
		Sprite sprite = Find<Image> (name).overrideSprite;
		return sprite == null ? 0 : sprite.texture.width;
	}

	static void Main ()
	{
		Engine.scenes ["LevelSelection"] = LevelSelectionScene;
		Engine.scenes ["GamePlay"] = GamePlayScene;
		Application.LoadLevel ("LevelSelection");
		Engine.Run (0.1f);
		Console.WriteLine ("Level selection loaded: levels " + Locks () + "; rating offer " + (GameObject.Find ("IncentiveRating") ? "shown" : "not shown (no list saved yet)"));
		Console.WriteLine ("Promotion list downloaded: CanshowCustomPopup " + PlayerPrefs.GetString ("CanshowCustomPopup") + ", Game1Url " + PlayerPrefs.GetString ("Game1Url") + ", Image1Url " + PlayerPrefs.GetString ("Image1Url"));
		Engine.Run (15f);
		Console.WriteLine ("Menu promo tile after 15 s: icon " + Icon ("MoreGamesForMenu") + " (icon7 stands for this game's own link)");
		LevelSelection selection = Find<LevelSelection> ("WatchVideoHandler");
		selection.WatchVideo ();
		Find<ShowVungle> ("ShowVungle").ShowRewarded ();
		Engine.Frame ();
		Console.WriteLine ("Rewarded videos watched (Unity Ads, then Vungle): Coins " + PlayerPrefs.GetInt ("Coins"));
		selection.UnlockAll ();
		Engine.Frame ();
		Console.WriteLine ("Unlock all tried, billing answers unpaid: levels " + Locks () + ", RemoveAds " + PlayerPrefs.GetInt ("RemoveAds"));
		selection.LockClick ();
		Console.WriteLine ("Locked level 3 tried: locked notice " + (selection.LevelLcocked.activeSelf ? "shown" : "hidden"));
		Engine.Run (1f);
		Console.WriteLine ("One second later: locked notice " + (selection.LevelLcocked.activeSelf ? "shown" : "hidden"));
		selection.LevelClick (0);
		Engine.Run (3f);
		Console.WriteLine ("Level 1 opened: scene " + Application.loadedLevelName + ", LevelNo " + PlayerPrefs.GetInt ("LevelNo") + ", help \"" + Find<Text> ("LevelHelp").text + ": " + Find<Text> ("LevelHelpText").text + "\"");
		GameObject principal = GameObject.Find ("Principal");
		assetEnable hand = Find<assetEnable> ("Player");
		for (int hit = 1; hit <= 3; hit++) {
			GameObject ball = hand.abc;
			Find<throwball> ("Player").Ball ();
			principal.SendMessage ("OnCollisionEnter", new Collision (ball));
			Engine.Run (0.1f);
			Console.WriteLine ("Ball " + hit + " thrown and hit the principal: hits " + PrincipalMoveMent.count + ", arrow " + (GameObject.Find ("Arrow") ? "shown, it stares" : "hidden"));
			if (hit == 3)
				break;
			Engine.Run (4f);
			hand.TakeBall ();
			Engine.Run (0.1f);
			Console.WriteLine ("Stare over, next ball taken: arrow " + (GameObject.Find ("Arrow") ? "shown" : "hidden") + ", principal at " + principal.transform.position);
		}
		Console.WriteLine ("Level complete: screen " + (GameObject.Find ("LevelComplete") ? "shown" : "hidden") + ", CurrentLevel " + PlayerPrefs.GetInt ("CurrentLevel") + ", end promo tile icon " + Icon ("MoreGamesForEnd"));
		Application.LoadLevel ("LevelSelection");
		Engine.Run (0.1f);
		Console.WriteLine ("Back to the level selection: levels " + Locks () + "; rating offer " + (GameObject.Find ("IncentiveRating") ? "shown" : "not shown"));
		Find<IncentiveRate> ("IncentiveRating").Clicked ();
		Console.WriteLine ("Rating offer clicked: opened " + Application.openedURL + ", coincollected " + PlayerPrefs.GetInt ("coincollected"));
	}
}
