/*
 * Exercises GamePlay and the small trigger scripts around it. Each test builds only the objects it
 * needs, then drives frames, timed runs and SendMessage calls through Engine, and checks active
 * flags, statics and PlayerPrefs. Levels writes LevelNo and TotalLevels before adding the
 * component, so the values are in place when GamePlay starts on the next Engine.Frame. For that
 * reason every test that reads level state runs a frame after composing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : SceneTest
{
	/// <summary>The GamePlay scene's controller with three levels and hidden end screens.</summary>
	static GamePlay Levels (int levelNo)
	{
		// These are written before AddComponent so the component reads them when it starts.
		// LevelNo 1 makes index 1, the second of the three levels, the one expected to show.
		PlayerPrefs.SetInt ("LevelNo", levelNo);
		PlayerPrefs.SetInt ("TotalLevels", 3);
		GamePlay gamePlay = Make ("GamePlay").AddComponent<GamePlay> ();
		gamePlay.LevelsInfo = new LevelInfo[3];
		for (int i = 0; i < 3; i++)
			gamePlay.LevelsInfo [i] = new LevelInfo { Level = Make ("Level" + i), LevelText = "Hit " + (i + 1) };
		// The car starts hidden, so EnablePlayer and the rescue test can show it becoming active.
		// It carries the Player tag, which the other colliders in these tests lack.
		gamePlay.SelectedCar = Hidden ("Player");
		gamePlay.SelectedCar.tag = "Player";
		gamePlay.LevelCompleteScreen = Hidden ("LevelComplete");
		gamePlay.LevelFailedScreen = Hidden ("LevelFailed");
		return gamePlay;
	}

	static bool[] Shown (GamePlay gamePlay)
	{
		// Reads each level root's own active flag in LevelsInfo order, so an assertion sees
		// exactly which level GamePlay switched on.
		return Array.ConvertAll (gamePlay.LevelsInfo, l => l.Level.activeSelf);
	}

	[Fact]
	public void GamePlayShowsTheSavedLevelAndOpensTheNextOnCompletion ()
	{
		// CurrentLevel 1 with LevelNo 1 means the player is on the furthest open level, so
		// completing it is expected to raise CurrentLevel to 2.
		PlayerPrefs.SetInt ("CurrentLevel", 1);
		GamePlay gamePlay = Levels (1);
		Engine.Frame ();
		Assert.Equal (new[] { false, true, false }, Shown (gamePlay));
		gamePlay.EnablePlayer ();
		Assert.True (gamePlay.SelectedCar.activeSelf);
		gamePlay.LevelComplete ();
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.True (gamePlay.LevelCompleteScreen.activeSelf);
		Assert.False (gamePlay.LevelFailedScreen.activeSelf);
		// GameOver after a completion still shows the failed screen.
		gamePlay.GameOver ();
		Assert.True (gamePlay.LevelFailedScreen.activeSelf);
	}

	[Fact]
	public void CompletingTheLastOrAnEarlierLevelOpensNothingNew ()
	{
		// Progress is already at the last index, 2 of TotalLevels 3, so completing level 2 must
		// leave it at 2 rather than step past the end.
		PlayerPrefs.SetInt ("CurrentLevel", 2);
		GamePlay last = Levels (2);
		Engine.Frame ();
		last.LevelComplete ();
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
		PlayerPrefs.SetInt ("LevelNo", 0);
		// Replaying level 0 while CurrentLevel is 2 neither lowers nor raises it; only the
		// complete screen appears.
		GamePlay first = Levels (0);
		Engine.Frame ();
		first.LevelComplete ();
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.True (first.LevelCompleteScreen.activeSelf);
	}

	[Fact]
	public void LevelHelpNamesTheLevelAndTypesItsTextOneCharacterAtATime ()
	{
		GamePlay gamePlay = Levels (1);
		LevelHelp help = Make ("LevelHelp").AddComponent<LevelHelp> ();
		help.gamePlay = gamePlay;
		help.LevelNo = help.gameObject.AddComponent<Text> ();
		help.LevelHelpText = Make ("HelpText").AddComponent<Text> ();
		// At 0.1 s per character, the first frame shows "H", 0.12 s later "Hi", and one more
		// second is enough for all five characters of "Hit 2". LevelNo 1 is shown one-based as
		// "Level No 2".
		help.time = 0.1f;
		Engine.Frame ();
		Assert.Equal ("Level No 2", help.LevelNo.text);
		Assert.Equal ("H", help.LevelHelpText.text);
		Engine.Run (0.12f);
		Assert.Equal ("Hi", help.LevelHelpText.text);
		Engine.Run (1f);
		Assert.Equal ("Hit 2", help.LevelHelpText.text);
	}

	[Fact]
	public void ConeCatchesThePlayerOnlyInsideTheZoneAndFailsTheLevelASecondAfterTheLastStay ()
	{
		GamePlay gamePlay = Levels (0);
		// The alarm is found by its P6 tag; the test expects it to play on capture and to stop
		// once the failed screen shows.
		Make ("Alarm", "P6").AddComponent<AudioSource> ();
		GameObject cone = Make ("Cone");
		Animator animator = cone.AddComponent<Animator> ();
		cone.AddComponent<coneCollisionDetection> ().gameplay = gamePlay;
		GameObject zone = Make ("Zone");
		zone.AddComponent<LevelCollision> ();
		Collider player = gamePlay.SelectedCar.AddComponent<Collider> ();
		Engine.Frame ();
		// Before the zone has registered the player, a stay in the cone does nothing even after
		// two seconds: the animator keeps running and GameOver stays false.
		cone.SendMessage ("OnTriggerStay", player);
		Engine.Run (2f);
		Assert.True (animator.enabled);
		Assert.False (coneCollisionDetection.GameOver);

		// A collider other than the player entering the zone does not arm the cone.
		zone.SendMessage ("OnTriggerEnter", Make ("Teacher").AddComponent<Collider> ());
		cone.SendMessage ("OnTriggerStay", player);
		Assert.False (coneCollisionDetection.GameOver);
		// Once the player is inside the zone, a stay counts: the alarm plays, the cone's animator
		// stops and the static GameOver flag is set.
		zone.SendMessage ("OnTriggerEnter", player);
		cone.SendMessage ("OnTriggerStay", player);
		Assert.True (GameObject.FindWithTag ("P6").GetComponent<AudioSource> ().isPlaying);
		Assert.False (animator.enabled);
		Assert.True (coneCollisionDetection.GameOver);
		// The stay at 0.5 s restarts the one-second wait. The failed screen is still hidden 0.96 s
		// after that stay and shown by 1.02 s, so the deadline runs from the last stay, not the
		// first.
		Engine.Run (0.5f);
		cone.SendMessage ("OnTriggerStay", player);
		Engine.Run (0.96f);
		Assert.False (gamePlay.LevelFailedScreen.activeSelf);
		Engine.Run (0.06f);
		Assert.True (gamePlay.LevelFailedScreen.activeSelf);
		Assert.False (GameObject.FindWithTag ("P6").GetComponent<AudioSource> ().isPlaying);

		// Leaving the zone clears the static LevelCollision.Collider flag.
		zone.SendMessage ("OnTriggerExit", player);
		Assert.False (LevelCollision.Collider);
	}

	[Fact]
	public void RescueEnablesThePlayerOnlyOnThePlayersContact ()
	{
		GamePlay gamePlay = Levels (0);
		RescueEnable rescue = Make ("Rescue").AddComponent<RescueEnable> ();
		rescue.gameplay = gamePlay;
		rescue.Model = Make ("Model");
		rescue.Destination = Make ("Destination");
		Engine.Frame ();
		Assert.False (rescue.Destination.activeSelf);
		// A collider without the Player tag leaves the rescue component and its model in place.
		rescue.gameObject.SendMessage ("OnTriggerEnter", Make ("Car").AddComponent<Collider> ());
		Engine.Frame ();
		Assert.True (rescue && rescue.Model.activeSelf);
		// The player's contact shows the car, hides the model and shows the destination. It also
		// destroys the rescue component, which Unity's bool conversion then reports as false.
		rescue.gameObject.SendMessage ("OnTriggerEnter", gamePlay.SelectedCar.AddComponent<Collider> ());
		Engine.Frame ();
		Assert.True (gamePlay.SelectedCar.activeSelf);
		Assert.False (rescue.Model.activeSelf);
		Assert.True (rescue.Destination.activeSelf);
		Assert.False (rescue);
	}

	[Fact]
	public void NoteButtonShowsWhileThePlayerIsInside ()
	{
		NoteEdit note = Make ("Note").AddComponent<NoteEdit> ();
		note.button1 = Hidden ("Button");
		Collider player = Make ("Player", "Player").AddComponent<Collider> ();
		// The ball-tagged collider is ignored; only the player's enter and exit toggle button1.
		note.gameObject.SendMessage ("OnTriggerEnter", Make ("Ball", "ball").AddComponent<Collider> ());
		Assert.False (note.button1.activeSelf);
		note.gameObject.SendMessage ("OnTriggerEnter", player);
		Assert.True (note.button1.activeSelf);
		note.gameObject.SendMessage ("OnTriggerExit", player);
		Assert.False (note.button1.activeSelf);
	}

	[Fact]
	public void HelpersStartHiddenAndShowOneAtATime ()
	{
		PlayerEnable helpers = Make ("Helpers").AddComponent<PlayerEnable> ();
		helpers.Players = new[] { Make ("Helper0"), Make ("Helper1") };
		// After Start both helpers are hidden. EnableHelper(1) shows only index 1.
		Engine.Frame ();
		Assert.False (helpers.Players [0].activeSelf || helpers.Players [1].activeSelf);
		helpers.EnableHelper (1);
		Assert.False (helpers.Players [0].activeSelf);
		Assert.True (helpers.Players [1].activeSelf);
	}
}
