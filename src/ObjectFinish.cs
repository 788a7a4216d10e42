using UnityEngine;

public class ObjectFinish : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hides this object, rather than destroying it, 6.4 seconds after start.
		Invoke ("Destroy", 6.4f);
	}
	void Destroy()
	{
		gameObject.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
