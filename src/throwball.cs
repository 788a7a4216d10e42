using UnityEngine;

public class throwball : MonoBehaviour {
	public GameObject ball;
	public static bool EnableNextBall ;
	// Use this for initialization
	void Start () {
		EnableNextBall = false ;
	}
	// function for throwing ball
	
	public void Ball()
	{
		// Releases the object held in abc of the sibling assetEnable, then sets EnableNextBall for
		// other scripts to read.
		GetComponent<assetEnable> ().abc.GetComponent<orangescript> ().Release ();
		EnableNextBall = true ;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
