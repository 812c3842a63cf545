using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part and no more: it builds the scenes, runs the frames at 60 a second of game time and
/// turns each typed line into a tap, a tilt, a key, a touch or a keyboard entry.
/// </summary>
public static class Host {

	const float frame = 1f / 60;

	/// <summary>
	/// Which object carries the button of each handler, as the scenes wire their On Click; a lock's
	/// object takes the slot number after its name. Rate and More sit with the top-level buttons.
	/// </summary>
	static readonly Dictionary<string, string> buttons = new Dictionary<string, string> {
		{ "Play", "play" }, { "HighScore", "highScore" }, { "Setting", "setting" },
		{ "Rate", "play" }, { "More", "play" },
		{ "Normal", "normal" }, { "Classic", "classic" }, { "Back", "back" }, { "Share", "share" },
		{ "Bg1", "bg1" }, { "Bg2", "bg2" }, { "Bg3", "bg3" }, { "Bg4", "bg4" },
		{ "Bike1", "bike1" }, { "Bike2", "bike2" }, { "Bike3", "bike3" }, { "Bike4", "bike4" },
		{ "LockBg2", "lockBg" }, { "LockBike2", "lockBike" },
		{ "Buy", "shopPanel" }, { "Cancel", "shopPanel" }, { "CancelShopError", "shopError" },
		{ "CancelInstructions", "instructions" }, { "CancelInstructions2", "instructions2" },
		{ "Yes", "facebookPanel" }, { "No", "facebookPanel" },
		{ "SoundOn", "soundOn" }, { "SoundOff", "soundOff" },
		{ "ChangeSpeed1", "pause" }, { "Breake1", "pause" }, { "SetBack", "pause" },
		{ "GameOver", "gameOverPanel" },
	};

	public static void Main () {
		Begin (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "bike-race"));
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Do (line);
		}
		PlayerPrefs.Save ();
	}

	public static void Begin (string dataPath) {
		Application.persistentDataPath = dataPath;
		Engine.scenes [0] = Scenes.Menu;
		Engine.scenes [1] = Scenes.Game;
		Engine.scenes [2] = Scenes.NameEntry;
		Application.LoadLevel (0);
		Engine.Frame (frame);
	}

	/// <summary>
	/// One typed line, then the frame it happens in; a line of the player's but wait prints what it
	/// changed on the screen: "+" an object shown, with its new text, "-" one hidden.
	/// </summary>
	public static void Do (string line) {
		string[] word = line.Trim ().Split (' ', 2);
		string rest = word.Length > 1 ? word [1] : "";
		Dictionary<string, string> before = Screen ();
		switch (word [0]) {
		case "tap":
			Tap (rest);
			break;
		case "tilt":
			Input.acceleration = new Vector3 (float.Parse (rest, CultureInfo.InvariantCulture), 0, 0);
			break;
		case "escape":
			Input.keys.Add (KeyCode.Escape);
			break;
		case "wait":
			for (int i = 1; i < Math.Round (float.Parse (rest, CultureInfo.InvariantCulture) / frame) && !Engine.quit; i++) {
				Engine.Frame (frame);
			}
			break;
		case "hit":
			Hit (rest);
			break;
		case "type":
			Type (rest);
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("lines: tap NAME [N], tilt X, escape, wait S, hit TAG, type TEXT, show");
			break;
		}
		Engine.Frame (frame);
		Input.keys.Clear ();
		if (word [0] != "wait" && word [0] != "show") {
			Dictionary<string, string> after = Screen ();
			string shown = string.Join (" ", after.Where (o => !before.Contains (o)).Select (o => "+" + o.Key + o.Value)
				.Concat (before.Keys.Where (name => !after.ContainsKey (name)).Select (name => "-" + name)));
			if (shown != "") {
				Console.WriteLine ("  " + shown);
			}
		}
	}

	static Dictionary<string, string> Screen () {
		Dictionary<string, string> screen = new Dictionary<string, string> ();
		foreach (GameObject shown in Engine.objects.Where (o => o.activeSelf)) {
			Text text = shown.GetComponent<Text> ();
			screen [shown.name] = text != null && text.enabled ? " \"" + text.text + "\"" : "";
		}
		return screen;
	}

	/// <summary>
	/// A tap reaches a handler only while its button is shown; a background or bike under a shown
	/// lock gives the tap to the lock.
	/// </summary>
	static void Tap (string what) {
		string[] word = what.Split (' ');
		string handler = word [0];
		string number = word.Length > 1 ? word [1] : "";
		Match slot = Regex.Match (handler, "^(Bg|Bike)([234])$");
		if (slot.Success && GameObject.Find ("lock" + slot.Groups [1] + slot.Groups [2]) != null) {
			handler = "Lock" + slot.Groups [1] + "2";
			number = slot.Groups [2].Value;
		}
		string button;
		if (!buttons.TryGetValue (handler, out button) || GameObject.Find (handler.StartsWith ("Lock") ? button + number : button) == null) {
			Console.WriteLine ("no " + what + " button is shown");
			return;
		}
		MonoBehaviour receiver = Engine.objects.Select (o => o.GetComponent<MonoBehaviour> ()).First (b => b != null && b.GetType ().GetMethod (handler) != null);
		receiver.SendMessage (handler, number == "" ? null : (object)int.Parse (number));
	}

	/// <summary>
	/// The physics' part: the bike touches the first object of that tag in the scene.
	/// </summary>
	static void Hit (string tag) {
		GameObject other = Engine.objects.Find (o => o.activeSelf && o.tag == tag);
		GameObject bike = Engine.objects.Find (o => o.GetComponent<Player> () != null);
		if (other == null || bike == null) {
			Console.WriteLine ("no " + tag + " in the scene");
			return;
		}
		bike.SendMessage ("OnCollisionEnter2D", new Collision2D (other));
	}

	static void Type (string text) {
		InputField field = Engine.objects.Where (o => o.activeSelf).Select (o => o.GetComponent<InputField> ()).FirstOrDefault (f => f != null);
		if (field == null) {
			Console.WriteLine ("no input field is shown");
			return;
		}
		field.EndEdit (text);
	}

	/// <summary>
	/// The screen's part: each shown object with its position, clones of one prefab counted
	/// together, and the value of its Text.
	/// </summary>
	static void Show () {
		Console.WriteLine ("scene " + Application.loadedLevel);
		Dictionary<string, string> screen = Screen ();
		foreach (IGrouping<string, GameObject> shown in Engine.objects.Where (o => o.activeSelf).GroupBy (o => o.name)) {
			Console.WriteLine ("  " + shown.Key + (shown.Count () > 1 ? " x" + shown.Count () : " " + shown.First ().transform.position) + screen [shown.Key]);
		}
	}
}
