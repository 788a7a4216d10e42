// Stand-in for the Unity engine's (UnityEngine) services: time, input, saved prefs, the log, scene loading,
// URLs, downloads and textures, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The fixed frame time of Engine.Run.</summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Input
	{
		/// <summary>Set by the host.</summary>
		public static Vector3 mousePosition;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key)
		{
			object value;
			return values.TryGetValue (key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString (string key)
		{
			object value;
			return values.TryGetValue (key, out value) && value is string ? (string)value : "";
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static void Save ()
		{
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	/// <summary>Writes to standard error.</summary>
	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine ("Error: " + message);
		}
	}

	public static class Application
	{
		/// <summary>The last scene loaded.</summary>
		public static string loadedLevelName = "";
		/// <summary>The last URL opened, for the host to read.</summary>
		public static string openedURL;

		/// <summary>At the end of the frame, removes every object not kept by DontDestroyOnLoad and composes the scene.</summary>
		public static void LoadLevel (string name)
		{
			Engine.sceneToLoad = name;
		}

		public static void OpenURL (string url)
		{
			openedURL = url;
		}
	}

	/// <summary>
	/// A real HTTP GET, done when constructed. The environment variable WWW_SERVER (for instance
	/// http://127.0.0.1:8000) replaces the scheme and host of every URL.
	/// </summary>
	public class WWW
	{
		public string text = "", error = "";
		public byte[] bytes = new byte[0];
		public bool isDone = true;

		public WWW (string url)
		{
			try {
				Uri uri = new Uri (url);
				string server = Environment.GetEnvironmentVariable ("WWW_SERVER");
				if (!string.IsNullOrEmpty (server))
					uri = new Uri (new Uri (server), uri.PathAndQuery);
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) }) {
					HttpResponseMessage response = client.GetAsync (uri).Result;
					if (!response.IsSuccessStatusCode)
						throw new Exception ((int)response.StatusCode + " " + response.ReasonPhrase);
					bytes = response.Content.ReadAsByteArrayAsync ().Result;
					text = Encoding.UTF8.GetString (bytes);
				}
			} catch (Exception e) {
				error = e.GetBaseException ().Message;
			}
		}

		/// <summary>Gives the texture the width and height of the downloaded PNG; anything else leaves it as it was.</summary>
		public void LoadImageIntoTexture (Texture2D texture)
		{
			if (bytes.Length < 24 || Encoding.ASCII.GetString (bytes, 1, 3) != "PNG")
				return;
			texture.width = BigEndian (16);
			texture.height = BigEndian (20);
		}

		int BigEndian (int at)
		{
			return bytes [at] << 24 | bytes [at + 1] << 16 | bytes [at + 2] << 8 | bytes [at + 3];
		}
	}

	public class Texture2D : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }

		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture };
		}
	}
}
