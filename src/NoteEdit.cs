using UnityEngine;

public class NoteEdit : MonoBehaviour {
	public GameObject button1;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// button1 stays visible only while an object tagged Player is inside this trigger.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Player")
		{
			button1.SetActive (true);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag=="Player")
		{
			button1.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
