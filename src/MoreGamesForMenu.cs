/*
 * Draggable, closable menu icon that cycles through six promoted games. It hides itself when the
 * stored popup flag is "NO" or ads are removed. On each enable it refreshes the stored links and
 * image addresses from the remote plist and shows the next icon, then moves on again every 15
 * seconds. The shown slot is kept in a static counter, and `ImageClicked` opens the stored link
 * for the slot shown now, or for slot 7 when that slot's link equals `myRatingUrl`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class MoreGamesForMenu : MonoBehaviour
{
	/// <summary>
	/// Counts seconds between icon changes. It is not reset on enable, and `Update` does not run
	/// while the object is inactive.
	/// </summary>
	private float timer = 0f;
	/// <summary>
	/// Static, so every instance and scene load shares one rotation. A `ChangeIcon` on any instance
	/// changes what every instance opens on click.
	/// </summary>
	private static int currentIcon = 0;
	private string mainServerUrl = "https://config.example/moregames/GamesList.plist";
	private Dictionary<string, string> ratingDictionary = new Dictionary<string, string>();

	private Image render;

	private bool same;
	private string myRatingUrl = "https://play.google.com/store/apps/details?id=com.example.dadsimulator";
	private WWW www;
	private float changeIconTimer = 15f;
	
	private void Awake()
	{
		if (PlayerPrefs.GetString ("CanshowCustomPopup") == "NO" || PlayerPrefs.GetInt("RemoveAds") != 0) {
			this.gameObject.SetActive (false);
		}
	}

	private void OnEnable()
	{
		StartCoroutine(GetUrl(mainServerUrl));
		render = GetComponent<Image>();
	
		ChangeIcon ();
	}

	// Update is called once per frame
	 void Update ()
	{
		// Adds frame time until 15 seconds pass. The timer then restarts from 0 rather than
		// carrying over the extra fraction.
		timer = timer + Time.deltaTime;
		if(timer >= changeIconTimer)
		{
			timer = 0;
			ChangeIcon();
		}
	}


	public void Drag()
	{
		transform.position = Utility.touchPosition ();
	}

	public void Cross()
	{
		// Hiding stops the rotation. Enabling again fetches the plist again and moves to the next
		// icon.
		this.gameObject.SetActive (false);
	}

	private void ChangeIcon ()
	{
		same = false;
		// Steps 1 to 6 and wraps: 5 becomes 6, and 6 becomes 1. The initial 0 gives 1.
		if(currentIcon < 6 )
		{
			currentIcon ++;
		}
		else
		{
			currentIcon = 1;
		}
		// A slot whose stored link equals `myRatingUrl` is replaced by slot 7 for both the image
		// and the click.
		if(PlayerPrefs.GetString("Game" + currentIcon + "Url") == myRatingUrl)
		{
			same = true;
			Debug.Log ("Caught Same");
		}
		// The addresses read here are from an earlier fetch. The fetch started in `OnEnable` has
		// not finished yet on the first call.
		if (!same) {
			StartCoroutine (downloadImg (PlayerPrefs.GetString ("Image" + currentIcon + "Url")));
		} else {
			Debug.Log("Get Image 7");
			StartCoroutine (downloadImg (PlayerPrefs.GetString ("Image7Url")));
		}
	}

	private IEnumerator GetUrl(string url)
	{
		this.www = new WWW(url);
		yield return this.www;
		// Nothing is written on a network error. Any missing key among the fifteen throws and
		// stops the remaining writes. The stored popup flag is read by `Awake` on the next load.
		if (string.IsNullOrEmpty(this.www.error))
		{
			this.ratingDictionary = this.manipulateXMLString(this.www.text);
			PlayerPrefs.SetString("Game1Url", ratingDictionary["Game1Url"].ToString());
			PlayerPrefs.SetString("Game2Url", ratingDictionary["Game2Url"].ToString());
			PlayerPrefs.SetString("Game3Url", ratingDictionary["Game3Url"].ToString());
			PlayerPrefs.SetString("Game4Url", ratingDictionary["Game4Url"].ToString());
			PlayerPrefs.SetString("Game5Url", ratingDictionary["Game5Url"].ToString());
			PlayerPrefs.SetString("Game6Url", ratingDictionary["Game6Url"].ToString());
			PlayerPrefs.SetString("Game7Url", ratingDictionary["Game7Url"].ToString());
			PlayerPrefs.SetString("CanshowCustomPopup", ratingDictionary["CanshowCustomPopup"].ToString());
			PlayerPrefs.SetString("Image1Url", ratingDictionary["Image1Url"].ToString());
			PlayerPrefs.SetString("Image2Url", ratingDictionary["Image2Url"].ToString());
			PlayerPrefs.SetString("Image3Url", ratingDictionary["Image3Url"].ToString());
			PlayerPrefs.SetString("Image4Url", ratingDictionary["Image4Url"].ToString());
			PlayerPrefs.SetString("Image5Url", ratingDictionary["Image5Url"].ToString());
			PlayerPrefs.SetString("Image6Url", ratingDictionary["Image6Url"].ToString());
			PlayerPrefs.SetString("Image7Url", ratingDictionary["Image7Url"].ToString());
		}
	}

	/// <summary>
	/// Splits the plist text at `&lt;key&gt;`, `&lt;string&gt;` and `&lt;integer&gt;`, keeps key
	/// texts and string/integer texts in document order, and pairs them by position. Example:
	/// "&lt;dict&gt;&lt;key&gt;A&lt;/key&gt;&lt;string&gt;x&lt;/string&gt;&lt;/dict&gt;" gives A →
	/// x.
	/// </summary>
	private Dictionary<string, string> manipulateXMLString(string xmlFile)
	{
		List<string> keys = new List<string>();
		List<string> values = new List<string>();
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		string[] pieces = xmlFile.Split(new string[]
			{
				"<key>",
				"<string>",
				"<integer>"
			}, StringSplitOptions.None);
		foreach (string piece in pieces)
		{
			if (piece.Contains("</key>"))
			{
				keys.Add(piece.Replace("</key>", string.Empty).Trim());
			}
			if (piece.Contains("</string>"))
			{
				// The last value's piece also contains </dict>, so only the text before the first
				// "</" is taken. An empty last value adds nothing.
				if (piece.Contains("</dict>"))
				{
					int end = piece.IndexOf("</");
					if (end > 0)
					{
						values.Add(piece.Substring(0, end).Trim());
					}
				}
				else
				{
					values.Add(piece.Replace("</string>", string.Empty).Trim());
				}
			}
			else if (piece.Contains("</integer>"))
			{
				if (piece.Contains("</dict>"))
				{
					int end = piece.IndexOf("</");
					if (end > 0)
					{
						values.Add(piece.Substring(0, end).Trim());
					}
				}
				else
				{
					values.Add(piece.Replace("</integer>", string.Empty).Trim());
				}
			}
		}
		// Values must be at least as many as keys, or values[i] throws. A duplicate key makes Add
		// throw.
		for (int i = 0; i < keys.Count; i++)
		{
			dictionary.Add(keys[i], values[i]);
		}
		return dictionary;
	}

	public void ImageClicked()
	{
		Debug.Log ("Image Clicked");
		if(!same)
		{		
			Application.OpenURL(PlayerPrefs.GetString("Game" + currentIcon + "Url"));
		}
		else
		{
			Application.OpenURL(PlayerPrefs.GetString ("Game7Url"));
		}
	}
	

	private IEnumerator downloadImg(string url)
	{
		Texture2D texture = new Texture2D(1, 1);
		WWW www = new WWW(url);
		yield return www;
		// A failed download, or an empty address, leaves the icon as it was and destroys the unused
		// texture.
		if (!string.IsNullOrEmpty(www.error))
		{
			Destroy(texture);
			yield break;
		}
		www.LoadImageIntoTexture(texture);
		// `LoadImageIntoTexture` has resized the 1×1 texture to the image, and the sprite covers
		// all of it, centred.
		Sprite image = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		// If ChangeIcon runs again before this finishes, whichever download ends last sets the
		// icon. The icon it replaces is destroyed with its texture, which would otherwise stay in
		// memory.
		if (render.overrideSprite != null)
		{
			Destroy(render.overrideSprite.texture);
			Destroy(render.overrideSprite);
		}
		render.overrideSprite = image;
	}


}
