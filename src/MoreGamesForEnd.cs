/*
 * End-screen cross-promotion icon. It hides itself when the stored popup flag is "NO" or ads are
 * removed. Otherwise it alternates, from one load to the next, between its own slot and the slot
 * three higher, using a static counter. It downloads the icon for that slot from addresses already
 * in PlayerPrefs while refreshing them from the remote plist. When the slot's stored game link
 * equals `myRatingUrl`, slot 7 is used for both the icon and the click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoreGamesForEnd : MonoBehaviour
{
	public int itemNumber;
	/// <summary>
	/// These two hold the slot set in the inspector and the slot three above it; `Start` picks
	/// between them.
	/// </summary>
	private int alternateItemNumber;
	private int originalItemNumber;
	/// <summary>
	/// Static, so it counts `Awake` calls across every instance and scene load. Nothing here resets
	/// it.
	/// </summary>
	public static int number = 0;

	private string mainServerUrl = "https://config.example/moregames/GamesList.plist";
	private Dictionary<string, string> ratingDictionary = new Dictionary<string, string>();

	private Image render;

	private bool same;
	private string myRatingUrl = "https://play.google.com/store/apps/details?id=com.example.dadsimulator";
	private WWW www;
	
	private void Awake()
	{
		// `Awake` still runs to the end after deactivating the object, so the counter rises even
		// for a hidden icon, but `Start` never runs.
		if (PlayerPrefs.GetString ("CanshowCustomPopup") == "NO" || PlayerPrefs.GetInt("RemoveAds") != 0) {
			this.gameObject.SetActive (false);
		}
		originalItemNumber = itemNumber;
		alternateItemNumber = itemNumber + 3;
		number ++;
	}

	private void Start()
	{
		// All `Awake` calls in a scene run before any `Start`, so the parity covers the whole
		// load. For example, three icons with slots 1, 2 and 3 make `number` 3 on the first load
		// (odd: slots 1 to 3), then 6 on the next (even: slots 4 to 6).
		if (number % 2 == 0) {
			itemNumber = alternateItemNumber;
		} else {
			itemNumber = originalItemNumber;
		}
		StartCoroutine(GetUrl(mainServerUrl));
		render = GetComponent<Image>();
		ChangeIcon ();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	private void ChangeIcon ()
	{
		same = false;
		// `same` decides both which image is fetched and which link `ImageClicked` opens, so the
		// two stay on the same slot.
		if(PlayerPrefs.GetString("Game" + itemNumber + "Url") == myRatingUrl)
		{
			same = true;
		}
		// The image address comes from values stored earlier, not from the fetch just started. On
		// a first run it is empty, and `downloadImg` leaves the icon unchanged.
		if (!same) {
			StartCoroutine (downloadImg (PlayerPrefs.GetString ("Image" + itemNumber + "Url")));
		} else {
			StartCoroutine (downloadImg (PlayerPrefs.GetString ("Image7Url")));
		}
	}

	private IEnumerator GetUrl(string url)
	{
		this.www = new WWW(url);
		yield return this.www;
		// On a network error nothing is written. All fourteen keys must parse, because a missing
		// one throws and stops the later writes. The popup flag is not stored here.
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
	/// Same string-cutting parse as in the menu icon: split at opening tags, gather key texts and
	/// string/integer texts, then pair them by position. Example:
	/// "&lt;key&gt;A&lt;/key&gt;&lt;integer&gt;5&lt;/integer&gt;&lt;/dict&gt;" gives A → "5".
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
				// The final value's piece includes </dict>, so it is cut at the first closing tag.
				// An empty final value adds nothing.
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
		// A shorter value list makes values[i] throw, and a repeated key makes Add throw.
		for (int i = 0; i < keys.Count; i++)
		{
			dictionary.Add(keys[i], values[i]);
		}
		return dictionary;
	}

	public void ImageClicked()
	{
		if(!same)
		{		
			Application.OpenURL(PlayerPrefs.GetString("Game" + itemNumber + "Url"));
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
		// A failed download, or an empty address, leaves the icon as it was.
		if (!string.IsNullOrEmpty(www.error))
			yield break;
		www.LoadImageIntoTexture(texture);
		// The sprite covers the whole loaded texture and pivots at its centre.
		Sprite image = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		render.overrideSprite = image;
	}
}
