/*
 * Shows one cross-promotion icon picked by `myNumber` and opens the matching game link when it is
 * clicked. Each enable starts a fetch of a remote plist whose values are written to PlayerPrefs.
 * At the same time it downloads the icon whose address PlayerPrefs already holds, so an address
 * fetched now is only used on a later enable. `downloadImg` puts the picture on the `Image` as its
 * override sprite, and `ImageClicked` reads the game link from the same PlayerPrefs keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GenericMoreGames : MonoBehaviour
{
	private string mainServerUrl = "https://config.example/moregames/App1.plist";
	private Dictionary<string, string> ratingDictionary = new Dictionary<string, string>();
	private Image render;
	/// <summary>
	/// 0, 1 and 2 pick Image1Url/Game1Url through Image3Url/Game3Url; any other value downloads
	/// nothing and makes clicks do nothing.
	/// </summary>
	public int myNumber;
	private WWW www;
	
	
	private void Awake()
	{

	}

	private void OnEnable()
	{
		StartCoroutine(GetUrl(mainServerUrl));
		if(myNumber == 0)
		{
			StartCoroutine(downloadImg(PlayerPrefs.GetString("Image1Url")));
		}
		else if(myNumber == 1)
		{
			StartCoroutine(downloadImg(PlayerPrefs.GetString("Image2Url")));
		}
		else if(myNumber == 2)
		{
			StartCoroutine(downloadImg(PlayerPrefs.GetString("Image3Url")));
		}
		// Setting `render` after the coroutines start still works, because `downloadImg` reads it
		// only after its first yield, once `OnEnable` has returned.
		render = GetComponent<Image>();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	private IEnumerator GetUrl(string url)
	{
		this.www = new WWW(url);
		yield return this.www;
		// On a network error nothing is written and the stored addresses stay. Each of the six
		// keys must be in the parsed result: the indexer throws on a missing one, which ends the
		// coroutine and leaves the later keys unwritten.
		if (string.IsNullOrEmpty(this.www.error))
		{
			this.ratingDictionary = this.manipulateXMLString(this.www.text);
			PlayerPrefs.SetString("Game1Url", ratingDictionary["Game1Url"].ToString());
			PlayerPrefs.SetString("Game2Url", ratingDictionary["Game2Url"].ToString());
			PlayerPrefs.SetString("Game3Url", ratingDictionary["Game3Url"].ToString());
			PlayerPrefs.SetString("Image1Url", ratingDictionary["Image1Url"].ToString());
			PlayerPrefs.SetString("Image2Url", ratingDictionary["Image2Url"].ToString());
			PlayerPrefs.SetString("Image3Url", ratingDictionary["Image3Url"].ToString());
		}
	}

	/// <summary>
	/// Reads a flat plist into a dictionary by plain string cutting, not by an XML parser. For
	/// example, "&lt;dict&gt;&lt;key&gt;A&lt;/key&gt;&lt;string&gt;x&lt;/string&gt;&lt;/dict&gt;"
	/// splits into "&lt;dict&gt;", "A&lt;/key&gt;" and "x&lt;/string&gt;&lt;/dict&gt;", which gives
	/// A → x. Only string and integer values are collected, so a key with another value type shifts
	/// every later pairing.
	/// </summary>
	private Dictionary<string, string> manipulateXMLString(string xmlFile)
	{
		List<string> keys = new List<string>();
		List<string> values = new List<string>();
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// After the split, each piece starts with one element's text, followed by its closing tag
		// and any markup up to the next opening tag.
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
				// The piece holding </dict> is the last value and also carries the closing markup,
				// so only the text before the first closing tag is kept. An empty last value gives
				// end 0 and adds nothing.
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
		// Values pair with keys by position. Fewer values than keys throws
		// ArgumentOutOfRangeException, and a repeated key makes Add throw.
		for (int i = 0; i < keys.Count; i++)
		{
			dictionary.Add(keys[i], values[i]);
		}
		return dictionary;
	}

	public void ImageClicked()
	{
		if(myNumber == 0)
		{		
			Application.OpenURL(PlayerPrefs.GetString("Game1Url"));
		}
		else if(myNumber == 1)
		{	
			Application.OpenURL(PlayerPrefs.GetString("Game2Url"));
		}
		else if(myNumber == 2)
		{	
			Application.OpenURL(PlayerPrefs.GetString("Game3Url"));
		}
	}


	private IEnumerator downloadImg(string url)
	{
		// `LoadImageIntoTexture` resizes this 1×1 texture to the downloaded image's size.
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
		// The sprite spans the whole texture, with its pivot at the centre.
		Sprite image = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		// The icon of an earlier enable is destroyed with its texture, which would otherwise stay in
		// memory.
		if (render.overrideSprite != null)
		{
			Destroy(render.overrideSprite.texture);
			Destroy(render.overrideSprite);
		}
		render.overrideSprite = image;
	}
}
