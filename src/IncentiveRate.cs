/*
 * When clicked, opens the store page, stores the rated flag, adds 1000 to "coincollected" and
 * hides itself.
 */
using UnityEngine;

public class IncentiveRate : MonoBehaviour
{
	private void Awake ()
	{
	}
	private void Start ()
	{
	}
	private void Update ()
	{
	}
	public void Clicked ()
	{
		Application.OpenURL ("https://itunes.apple.com/app/idYOUR_APP_ID");
		PlayerPrefs.SetInt ("AlreadyRated", 1);
		PlayerPrefs.Save ();
		// The bonus is added to the stored count; a missing key reads as 0.
		PlayerPrefs.SetInt ("coincollected", PlayerPrefs.GetInt ("coincollected") + 1000);
		PlayerPrefs.Save ();
		base.gameObject.SetActive (false);
	}
}
