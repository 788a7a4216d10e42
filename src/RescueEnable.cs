using UnityEngine;

public class RescueEnable : MonoBehaviour {
	public GamePlay gameplay ;
	public GameObject Destination;
	public GameObject Model;

	// Use this for initialization
	void Start () {
		Destination.SetActive (false);
	}
	/// <summary>
	/// On first Player contact it enables the player, swaps Model for Destination and destroys
	/// itself, so this runs only once.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Player")
		{

			gameplay.EnablePlayer();
			Model.SetActive (false);
			Destination.SetActive (true);
			Destroy(gameObject);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
