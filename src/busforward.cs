using UnityEngine;

public class busforward : MonoBehaviour {
	public bool TimeDelay ;
	// Use this for initialization
	void Start () {
		TimeDelay = false ;
		// It stays still for 6.4 seconds, then moves 0.05 units back along local z every frame, so
		// speed depends on frame rate.
		Invoke ("EnableBool",6.4f);
	}
	public void EnableBool()
	{
		TimeDelay = true ;
	}
	// Update is called once per frame
	void Update () {
		if (TimeDelay) {
			transform.Translate (-Vector3.forward*0.05f);
		}
	}
}
