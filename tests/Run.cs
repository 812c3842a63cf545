using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game, started as the start starts it: every static of the scripts
/// and the stand-in back to its value at launch, a fresh save folder, and what the game prints kept
/// in printed.
/// </summary>
public abstract class Run : IDisposable {

	protected readonly StringWriter printed = new StringWriter ();
	readonly TextWriter console = Console.Out;
	readonly string data = Path.Combine (Path.GetTempPath (), "bike-race-" + Guid.NewGuid ());

	/// <summary>
	/// The statics as a launch leaves them, taken before any test plays; the collections among them
	/// are empty then.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> launch = typeof (MainScript).Assembly.GetTypes ()
		.Where (type => !type.ContainsGenericParameters)
		.SelectMany (type => type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (field => !field.IsLiteral && !field.IsInitOnly)
		.ToDictionary (field => field, field => field.GetValue (null));

	protected Run () {
		foreach (KeyValuePair<FieldInfo, object> field in launch) {
			field.Key.SetValue (null, field.Value);
			if (field.Value is Array) {
				Array.Clear ((Array)field.Value);
			} else if (field.Value is IList) {
				((IList)field.Value).Clear ();
			} else if (field.Value is IDictionary) {
				((IDictionary)field.Value).Clear ();
			}
		}
		Application.persistentDataPath = data;
		Console.SetOut (printed);
	}

	public void Dispose () {
		Console.SetOut (console);
		if (Directory.Exists (data)) {
			Directory.Delete (data, true);
		}
	}

	/// <summary>
	/// Starts the game once the test has set the saved values it relies on, then plays the lines.
	/// </summary>
	protected void Start (params string[] lines) {
		Host.Begin (data);
		Play (lines);
	}

	protected void Play (params string[] lines) {
		foreach (string line in lines) {
			Host.Do (line);
		}
	}

	/// <summary>
	/// From the menu through Normal, the instructions of the run's first tap and a background to the
	/// game scene.
	/// </summary>
	protected void Ride (string background = "Bg1") {
		Start ("tap Play", "tap Normal", "tap CancelInstructions", "tap " + background, "tap Bike1", "wait 0.2");
	}

	/// <summary>
	/// In the game: the bike runs into the first car, and game over files the score.
	/// </summary>
	protected void CrashAndFile (int score) {
		Play ("wait 2.2", "hit enemy");
		MoveRoad.score = score;
		Play ("tap GameOver", "wait 1.1");
	}

	protected static void SaveHighScores (params int[] scores) {
		for (int row = 1; row <= scores.Length; row++) {
			PlayerPrefs.SetInt ("HighScore" + row, scores [row - 1]);
		}
	}

	protected static int[] HighScores () {
		return Enumerable.Range (1, 5).Select (row => PlayerPrefs.GetInt ("HighScore" + row, 0)).ToArray ();
	}

	protected static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}

	protected static string Text (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	protected static int Count (string name) {
		return Engine.objects.Count (o => o.activeSelf && o.name == name);
	}
}
