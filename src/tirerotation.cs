using UnityEngine;

public class tirerotation : MonoBehaviour {
	public bool TimeDelay ;
	// Use this for initialization
	void Start () {
		TimeDelay = false ;
		// Starts after the same 6.4 second delay as busforward, then turns 2 degrees per frame
		// about local x.
		Invoke ("EnableBool",6.4f);
	}
	public void EnableBool()
	{
		TimeDelay = true ;
	}
	// Update is called once per frame
	void Update () {
		if (TimeDelay) {
			transform.Rotate (-2,0,0);
		}
	}
}
