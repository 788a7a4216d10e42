/*
 * Calls `gameplay.LevelComplete` once, when the static count reaches `Enemy`; `Start` resets count
 * to 0.
 */
using UnityEngine;

public class OrageFightKiller : MonoBehaviour
{
	public static int count;
	public int Enemy;
	public GamePlay gameplay;
	private bool checker;
	private void Start ()
	{
		count = 0;
		checker = true;
	}
	private void Update ()
	{
		if (OrageFightKiller.count >= this.Enemy && this.checker) {
			base.CancelInvoke ();
			this.checker = false;
			this.gameplay.LevelComplete ();
		}
	}
}
