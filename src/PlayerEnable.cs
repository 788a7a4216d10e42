using UnityEngine;

public class PlayerEnable : MonoBehaviour {
	public GameObject[] Players;
	// Use this for initialization
	void Start () {
		// All helpers start hidden; EnableHelper later shows one by index, which must be within
		// Players.
		for (int i = 0; i < Players.Length; i++) 
		{
			Players[i].SetActive(false);
		}
	}
	public void EnableHelper(int i)
	{
		Players [i].SetActive (true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
