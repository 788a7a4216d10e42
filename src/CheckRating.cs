/*
 * Shows `incentiveRating` at start when the stored "CanshowCustomPopup" value is exactly "YES".
 */
using UnityEngine;

public class CheckRating : MonoBehaviour
{
	public GameObject incentiveRating;
	private void Start ()
	{
		if (PlayerPrefs.GetString ("CanshowCustomPopup") == "YES") {
			this.incentiveRating.SetActive (true);
		}
	}
	private void Update ()
	{
	}
}
