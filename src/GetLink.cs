/*
 * Once per instance, on Awake, fetches the remote games plist, parses it into key/value pairs and
 * stores six game links, six image addresses and the "CanshowCustomPopup" flag in PlayerPrefs.
 * Other components read these stored values. A failed fetch leaves the earlier values in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetLink : MonoBehaviour
{
	private string mainServerUrl = "https://config.example/moregames/GamesList.plist";
	private Dictionary<string, string> ratingDictionary = new Dictionary<string, string>();
	private static int currentIcon = 0;
	private float timer = 0f;

	private WWW www;
	private float changeIconTimer = 15f;
	private void Awake ()
	{
		StartCoroutine(GetUrl(mainServerUrl));
	}

	private void OnEnable ()
	{
	}

	private void Update ()
	{
	}

	private IEnumerator GetUrl (string url)
	{
		this.www = new WWW (url);
		yield return this.www;
		// Nothing is written on a network error. Every one of the thirteen keys must be present,
		// because the dictionary indexer throws on a missing key, and that ends the coroutine with
		// the remaining keys unwritten.
		if (string.IsNullOrEmpty (this.www.error)) {
			this.ratingDictionary = this.manipulateXMLString (this.www.text);
			PlayerPrefs.SetString ("Game1Url", this.ratingDictionary ["Game1Url"].ToString ());
			PlayerPrefs.SetString ("Game2Url", this.ratingDictionary ["Game2Url"].ToString ());
			PlayerPrefs.SetString ("Game3Url", this.ratingDictionary ["Game3Url"].ToString ());
			PlayerPrefs.SetString ("Game4Url", this.ratingDictionary ["Game4Url"].ToString ());
			PlayerPrefs.SetString ("Game5Url", this.ratingDictionary ["Game5Url"].ToString ());
			PlayerPrefs.SetString ("Game6Url", this.ratingDictionary ["Game6Url"].ToString ());
			// The flag is stored as the plist text; the checks that read it compare it with "YES"
			// or "NO" exactly.
			PlayerPrefs.SetString ("CanshowCustomPopup", this.ratingDictionary ["CanshowCustomPopup"].ToString ());
			PlayerPrefs.SetString ("Image1Url", this.ratingDictionary ["Image1Url"].ToString ());
			PlayerPrefs.SetString ("Image2Url", this.ratingDictionary ["Image2Url"].ToString ());
			PlayerPrefs.SetString ("Image3Url", this.ratingDictionary ["Image3Url"].ToString ());
			PlayerPrefs.SetString ("Image4Url", this.ratingDictionary ["Image4Url"].ToString ());
			PlayerPrefs.SetString ("Image5Url", this.ratingDictionary ["Image5Url"].ToString ());
			PlayerPrefs.SetString ("Image6Url", this.ratingDictionary ["Image6Url"].ToString ());
		}
	}

	/// <summary>
	/// Cuts the text at the opening `&lt;key&gt;`, `&lt;string&gt;` and `&lt;integer&gt;` tags.
	/// Each piece ending a key adds a key, and each piece ending a string or integer adds a value.
	/// Other plist value types are skipped, which misaligns later pairs.
	/// </summary>
	private Dictionary<string, string> manipulateXMLString (string xmlFile)
	{
		List<string> keys = new List<string> ();
		List<string> values = new List<string> ();
		Dictionary<string, string> dictionary = new Dictionary<string, string> ();
		string[] pieces = xmlFile.Split (new string[] {
			"<key>",
			"<string>",
			"<integer>"
		}, StringSplitOptions.None);
		foreach (string piece in pieces) {
			if (piece.Contains ("</key>")) {
				keys.Add (piece.Replace ("</key>", string.Empty).Trim ());
			}
			if (piece.Contains ("</string>")) {
				// The last value's piece also holds the closing </dict> markup, so only the text
				// before the first "</" is kept. An empty last value (end 0) adds nothing.
				if (piece.Contains ("</dict>")) {
					int end = piece.IndexOf ("</");
					if (end > 0) {
						values.Add (piece.Substring (0, end).Trim ());
					}
				} else {
					values.Add (piece.Replace ("</string>", string.Empty).Trim ());
				}
			} else if (piece.Contains ("</integer>")) {
				if (piece.Contains ("</dict>")) {
					int end = piece.IndexOf ("</");
					if (end > 0) {
						values.Add (piece.Substring (0, end).Trim ());
					}
				} else {
					values.Add (piece.Replace ("</integer>", string.Empty).Trim ());
				}
			}
		}
		// Keys and values pair by position. Fewer values than keys throws, and a duplicate key
		// makes Add throw.
		for (int i = 0; i < keys.Count; i++) {
			dictionary.Add (keys [i], values [i]);
		}
		return dictionary;
	}
}
