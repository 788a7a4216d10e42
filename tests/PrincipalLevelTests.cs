/*
 * Tests the principal level. The constructor builds one scene per test: a player holding three
 * balls, the patrolling principal, GamePlay and the tagged sound objects. The ball flow runs
 * through three scripts. assetEnable keeps the held ball in abc and the spares in NextBalls.
 * throwball's Ball releases the held ball. orangescript on each ball plays a sound on collision,
 * raises OrageFightKiller.count on an Enemy and destroys the ball. PrincipalMoveMent reacts to the
 * hits and reports the last one to GamePlay as a completion.
 */
using SWS;
using UnityEngine;
using Xunit;

public class PrincipalLevelTests : SceneTest
{
	GamePlay gamePlay;
	GameObject player, principal;
	/// <summary>
	/// balls[0] starts in the hand; balls[1] and balls[2] stay hidden until TakeBall brings them
	/// out in order.
	/// </summary>
	GameObject[] balls = new GameObject[3];
	throwball thrower;
	assetEnable hand;
	PrincipalMoveMent patrol;

	/// <summary>The principal level as its scene composes it: the player holding three balls, the principal, the sounds.</summary>
	public PrincipalLevelTests ()
	{
		// TotalLevels 2 with one level and no LevelNo, so completing it is expected to move
		// CurrentLevel to 1.
		PlayerPrefs.SetInt ("TotalLevels", 2);
		gamePlay = Make ("GamePlay").AddComponent<GamePlay> ();
		gamePlay.LevelsInfo = new[] { new LevelInfo { Level = Make ("Level1"), LevelText = "" } };
		gamePlay.LevelCompleteScreen = Hidden ("LevelComplete");
		// The player stands at x 10 and the palm is turned 90 degrees about y. A throw with no
		// target is therefore expected to fly along +x at 2000.
		player = gamePlay.SelectedCar = Make ("Player", "Player");
		player.transform.position = new Vector3 (10, 0, 0);
		foreach (string sound in new[] { "C11", "C12", "Throw1" })
			Make (sound, sound).AddComponent<AudioSource> ();
		GameObject palm = Make ("Hand", "Untagged", player);
		palm.transform.rotation = Quaternion.Euler (0, 90, 0);
		for (int i = 0; i < 3; i++) {
			balls [i] = Make ("Ball" + i, "ball", palm);
			balls [i].transform.position = player.transform.position;
			// Only the first ball is active. Each ball is kinematic and a trigger while held, and
			// its orangescript is given the palm as its handbone.
			balls [i].SetActive (i == 0);
			balls [i].AddComponent<Rigidbody> ().isKinematic = true;
			balls [i].AddComponent<Collider> ().isTrigger = true;
			balls [i].AddComponent<orangescript> ().handbone = palm.transform;
		}
		thrower = player.AddComponent<throwball> ();
		hand = player.AddComponent<assetEnable> ();
		hand.abc = balls [0];
		hand.NextBalls = new[] { balls [1], balls [2] };
		principal = Make ("Principal", "Enemy");
		principal.AddComponent<Animator> ();
		// splineMove starts disabled; the chase test expects it to be switched on.
		principal.AddComponent<splineMove> ().enabled = false;
		patrol = principal.AddComponent<PrincipalMoveMent> ();
		patrol.PositionA = Make ("A").transform;
		patrol.PositionB = Make ("B").transform;
		patrol.PositionB.position = new Vector3 (0, 0, 10);
		patrol.QuestionMark = Make ("QuestionMark");
		patrol.ArrowAppear = Hidden ("Arrow");
		patrol.gameplay = gamePlay;
		// NoOfHits 2 makes the second hit the one that completes the level.
		patrol.NoOfHits = 2;
		patrol.step = 5;
		Engine.Frame ();
	}

	/// <summary>The animation event throws the ball in the hand, and it hits the principal.</summary>
	void ThrowAndHit ()
	{
		// The held ball is read before Ball releases it. The hit message then carries that ball as
		// the collision's object.
		GameObject ball = hand.abc;
		thrower.Ball ();
		principal.SendMessage ("OnCollisionEnter", new Collision (ball));
		Engine.Frame ();
	}

	[Fact]
	public void PrincipalWalksBetweenThePointsPausingAndTurningAtEachEnd ()
	{
		// The walk from A to B ends by 1 s, facing 270 about y. The principal waits at B past 2.9
		// s and by 3.1 s has turned to 180 and started back. It reaches A between 3.98 and 4.02 s,
		// facing 90.
		Engine.Run (1f);
		Assert.True (principal.transform.position == patrol.PositionB.position);
		Assert.Equal (270f, principal.transform.eulerAngles.y, 2);
		Engine.Run (1.9f);
		Assert.True (principal.transform.position == patrol.PositionB.position);
		Engine.Run (0.2f);
		Assert.Equal (180f, principal.transform.eulerAngles.y, 2);
		Assert.InRange (principal.transform.position.z, 9f, 9.5f);
		Engine.Run (0.88f);
		Assert.True (principal.transform.position != patrol.PositionA.position);
		Engine.Run (0.04f);
		Assert.True (principal.transform.position == patrol.PositionA.position);
		Assert.Equal (90f, principal.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void HitPrincipalStaresForFourSecondsAndTheLastHitCompletesTheLevelOnce ()
	{
		// A first hit raises the arrow and turns the principal to 90 about y, towards the player
		// on +x. It holds still for four seconds: still in place at 3.9 s and moving again by 4.1
		// s.
		ThrowAndHit ();
		Vector3 stare = principal.transform.position;
		Assert.True (patrol.ArrowAppear.activeSelf);
		Assert.Equal (90f, principal.transform.eulerAngles.y, 2);
		Engine.Run (3.9f);
		Assert.True (patrol.ArrowAppear.activeSelf && principal.transform.position == stare);
		Engine.Run (0.2f);
		Assert.False (patrol.ArrowAppear.activeSelf);
		Assert.True (principal.transform.position != stare);

		// The next ball, taken after the stare, lands the second hit. The level completes with
		// CurrentLevel 1 and no chase. Hiding the screen afterwards sticks for a second, so
		// completion happens only once.
		hand.TakeBall ();
		Engine.Frame ();
		ThrowAndHit ();
		Assert.True (gamePlay.LevelCompleteScreen.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.False (principal.GetComponent<splineMove> ().enabled);
		gamePlay.LevelCompleteScreen.SetActive (false);
		Engine.Run (1f);
		Assert.False (gamePlay.LevelCompleteScreen.activeSelf);
	}

	[Fact]
	public void BallTakenDuringTheStareMakesThePrincipalChase ()
	{
		// Taking a ball during the stare starts the chase: splineMove is enabled and LevelLocked
		// is set. The principal then stays put until Target is called, which moves it 0.1 along x.
		ThrowAndHit ();
		hand.TakeBall ();
		Engine.Frame ();
		Assert.True (principal.GetComponent<splineMove> ().enabled);
		Assert.True (patrol.LevelLocked);
		Vector3 caught = principal.transform.position;
		Engine.Run (5f);
		Assert.True (principal.transform.position == caught);
		patrol.Target ();
		Assert.Equal (0.1f, (principal.transform.position - caught).x, 4);
	}

	[Fact]
	public void ThrowReleasesTheBallInTheHandAndOnlyThenCanTheNextBeTaken ()
	{
		// TakeBall with a ball already in hand keeps that same ball.
		hand.TakeBall ();
		Assert.Same (balls [0], hand.abc);
		// Ball unparents the held ball and makes it a falling, colliding body moving 2000 along
		// the hand's forward. It also plays Throw1 and clears BallChecker.
		thrower.Ball ();
		Rigidbody body = balls [0].GetComponent<Rigidbody> ();
		Assert.Null (balls [0].transform.parent);
		Assert.True (body.useGravity && !body.isKinematic && !balls [0].GetComponent<Collider> ().isTrigger);
		Assert.Equal (2000f, body.velocity.x, 2);
		Assert.True (GameObject.FindWithTag ("Throw1").GetComponent<AudioSource> ().isPlaying);
		Assert.False (assetEnable.BallChecker);

		// Two TakeBall calls bring out only balls[1]. The second call finds BallChecker already
		// set and leaves balls[2] hidden.
		hand.TakeBall ();
		hand.TakeBall ();
		Assert.Same (balls [1], hand.abc);
		Assert.True (balls [1].activeSelf && !balls [2].activeSelf);
		Assert.True (assetEnable.BallChecker);

		// With a Target set, the throw aims at it. From x 10 to the target at (10, 0, 10), the
		// velocity is 2000 along z, and BallChecker clears again.
		GameObject target = Make ("Target");
		target.transform.position = new Vector3 (10, 0, 10);
		balls [1].GetComponent<orangescript> ().Target = target.transform;
		Engine.Frame ();
		thrower.Ball ();
		Engine.Frame ();
		Assert.Equal (2000f, balls [1].GetComponent<Rigidbody> ().velocity.z, 2);
		Assert.False (assetEnable.BallChecker);
	}

	[Fact]
	public void BallGoesAtOnceOnThePlayerAndLaterOnAnEnemyOrAnythingElse ()
	{
		// Hitting the player plays C11 and removes the ball by the next frame.
		thrower.Ball ();
		balls [0].SendMessage ("OnCollisionEnter", new Collision (player));
		Assert.True (GameObject.FindWithTag ("C11").GetComponent<AudioSource> ().isPlaying);
		Engine.Frame ();
		Assert.False (balls [0]);

		hand.TakeBall ();
		Engine.Frame ();
		balls [1].GetComponent<orangescript> ().Target = principal.transform;
		thrower.Ball ();
		Engine.Frame ();
		// count is static, so it is zeroed before the hit it measures. An Enemy hit adds one, and
		// the ball keeps its velocity until it is destroyed between 0.28 and 0.32 s later.
		OrageFightKiller.count = 0;
		balls [1].SendMessage ("OnCollisionEnter", new Collision (principal));
		Assert.Equal (1, OrageFightKiller.count);
		Vector3 flight = balls [1].GetComponent<Rigidbody> ().velocity;
		Engine.Run (0.28f);
		Assert.True (balls [1].GetComponent<Rigidbody> ().velocity == flight);
		Engine.Run (0.04f);
		Assert.False (balls [1]);

		hand.TakeBall ();
		Engine.Frame ();
		thrower.Ball ();
		// Hitting any other object plays C12, and the ball is gone within 0.32 s.
		balls [2].SendMessage ("OnCollisionEnter", new Collision (Make ("Wall")));
		Assert.True (GameObject.FindWithTag ("C12").GetComponent<AudioSource> ().isPlaying);
		Engine.Run (0.32f);
		Assert.False (balls [2]);
	}

	[Fact]
	public void OrangeFightCompletesTheLevelOnceWhenTheKillsReachTheEnemies ()
	{
		// With Enemy 2, the second Enemy hit completes the level, and only once: hiding the screen
		// afterwards sticks for a second.
		OrageFightKiller fight = Make ("Fight").AddComponent<OrageFightKiller> ();
		fight.Enemy = 2;
		fight.gameplay = gamePlay;
		Engine.Frame ();
		thrower.Ball ();
		balls [0].SendMessage ("OnCollisionEnter", new Collision (Make ("Enemy1", "Enemy")));
		Engine.Frame ();
		Assert.False (gamePlay.LevelCompleteScreen.activeSelf);
		balls [0].SendMessage ("OnCollisionEnter", new Collision (Make ("Enemy2", "Enemy")));
		Engine.Frame ();
		Assert.True (gamePlay.LevelCompleteScreen.activeSelf);
		gamePlay.LevelCompleteScreen.SetActive (false);
		Engine.Run (1f);
		Assert.False (gamePlay.LevelCompleteScreen.activeSelf);
	}
}
