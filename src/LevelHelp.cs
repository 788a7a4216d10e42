/*
 * Shows the one-based level number, then types the level's help text out one character at a time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class LevelHelp : MonoBehaviour {
	public GamePlay gamePlay ;
	public Text LevelNo ;
	public float time ;
	public string all = string.Empty;
	public Text LevelHelpText;
	// Use this for initialization
	void Start () {
		LevelNo.text = "Level No " + (gamePlay.LevelNo+1).ToString ();
		all = gamePlay.LevelsInfo [gamePlay.LevelNo].LevelText;
		StartCoroutine (Animate ());
	}
	
	IEnumerator Animate(){
		foreach (char letter in all.ToCharArray()) {
			LevelHelpText.text += letter;
			// Each letter waits one frame plus time seconds; with time 0.1, ten letters take about
			// one second.
			yield return 0;
			yield return new WaitForSeconds (time);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
