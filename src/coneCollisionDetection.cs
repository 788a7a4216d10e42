/*
 * Ends the level when a Player lingers in this trigger while LevelCollision.Collider is set,
 * playing the P6-tagged sound and then calling GamePlay.GameOver.
 */
using UnityEngine;

public class coneCollisionDetection : MonoBehaviour {
	public float yangle ;
	public float MinAngle ;
	public float MaxAngle ;
	public AudioSource sound1;
	public GamePlay gameplay ;

	public static bool GameOver ;
	// Use this for initialization
	void Start () {
		sound1 = GameObject.FindWithTag ("P6").GetComponent<AudioSource> ();
		GameOver = false ;
	}
	void OnTriggerStay(Collider other)
	{
		Debug.Log ("Trigger is being detected");
		if(other.gameObject.tag=="Player" && LevelCollision.Collider)
		{
			if(!sound1.isPlaying)
			{
				sound1.Play ();
			}
			GameOver = true ;
			GetComponent<Animator>().enabled = false ;
			// Each stay step cancels and reschedules LevelFail, so it fires one second after the
			// last qualifying step.
			CancelInvoke ();
			Invoke ("LevelFail",1);
		}
	}
	public void LevelFail() 
	{
		sound1.Stop ();
		gameplay.GameOver ();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
