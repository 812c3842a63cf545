// Stand-in for the Unity engine: Application, PlayerPrefs (kept in a file under
// Application.persistentDataPath), Time, Input (set by the host side), Random, Debug and Screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// Set by the host side: the folder that holds the saved PlayerPrefs.
		/// </summary>
		public static string persistentDataPath = ".";
		public static int loadedLevel;

		/// <summary>
		/// Takes effect at the start of the next frame, after the frame or host call that asked.
		/// </summary>
		public static void LoadLevel (int index)
		{
			Engine.pendingLevel = index;
		}

		public static void Quit ()
		{
			Engine.quit = true;
		}

		/// <summary>
		/// Stand-in for the browser: prints the URL it would open.
		/// </summary>
		public static void OpenURL (string url)
		{
			Console.WriteLine ("[browser] " + url);
		}
	}

	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values ()
		{
			string path = Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt");
			if (path != file) {
				file = path;
				values = new Dictionary<string, object> ();
				if (File.Exists (path)) {
					foreach (string line in File.ReadAllLines (path)) {
						string[] part = line.Split ('\t', 3);
						values [part [1]] = part [0] == "int" ? int.Parse (part [2]) : (object)part [2];
					}
				}
			}
			return values;
		}

		public static int GetInt (string key, int defaultValue)
		{
			object value;
			return Values ().TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString (string key, string defaultValue)
		{
			object value;
			return Values ().TryGetValue (key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values () [key] = value;
		}

		public static void SetString (string key, string value)
		{
			Values () [key] = value;
		}

		public static void Save ()
		{
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, object> pair in Values ()) {
				lines.Add ((pair.Value is int ? "int\t" : "string\t") + pair.Key + "\t" + pair.Value);
			}
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllLines (file, lines);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		/// <summary>
		/// Set by the host side: the phone's tilt, and the keys held in this frame.
		/// </summary>
		public static Vector3 acceleration;
		public static List<KeyCode> keys = new List<KeyCode> ();

		public static bool GetKey (KeyCode key)
		{
			return keys.Contains (key);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
