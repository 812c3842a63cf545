/*
 * Builds the three scenes in code; Host registers each builder in Engine.scenes, and Engine runs
 * it when that level loads, after the earlier scene's unkept objects are destroyed. Each new
 * GameObject adds itself to Engine.objects, then the game's scripts are attached and their
 * inspector fields set directly. Wire fills any remaining GameObject fields by reflection, so
 * fields set by hand must come before it and fields read from its objects after it. All three
 * scenes share saveIds, so the menu, the road and the name panels use the same five keys.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes as the editor would hold them: their objects, components and inspector values,
/// with blank sprites and sounds. Prefabs are kept out of the scene.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The keys of the five name rows, read by the menu and written by the name entry.
	/// </summary>
	static readonly string[] saveIds = { "Name1", "Name2", "Name3", "Name4", "Name5" };

	public static void Menu () {
		GameObject canvas = new GameObject ("Canvas");
		MainScript menu = canvas.AddComponent<MainScript> ();
		menu.audio = canvas.AddComponent<AudioSource> ();
		// Set before Wire, so Wire sees the field filled and makes no plain object for it.
		menu.adbanner_Prefab = Prefab ("Scriptmanager", "Untagged");
		menu.adbanner_Prefab.AddComponent<AdBanner> ();
		Wire (menu, "play", "highScore", "setting", "coinImage");
		menu.score = Rows ("score");
		menu.highScoreText = menu.score.Select (o => o.AddComponent<Text> ()).ToArray ();
		menu.nam = Rows ("name");
		menu.names = menu.nam.Select (o => o.AddComponent<Text> ()).ToArray ();
		menu.saveId = saveIds;
		// coinImage, shopPanel and shopError exist only once Wire has made them.
		menu.coinText = menu.coinImage.AddComponent<Text> ();
		menu.coinsText = menu.shopPanel.AddComponent<Text> ();
		menu.errorText = menu.shopError.AddComponent<Text> ();
	}

	public static void Game () {
		GameObject road = new GameObject ("Road");
		MoveRoad moveRoad = road.AddComponent<MoveRoad> ();
		moveRoad.tracks = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			moveRoad.tracks [i] = new GameObject ("track" + (i + 1));
			moveRoad.tracks [i].transform.parent = road.transform;
			// Tracks sit 10.02 apart above the road, at y 0, 10.02, 20.04 and 30.06.
			moveRoad.tracks [i].transform.localPosition = new Vector3 (0, i * 10.02f, 0);
		}
		moveRoad.scoreText = new GameObject ("score").AddComponent<Text> ();
		moveRoad.audio1 = road.AddComponent<AudioSource> ();
		moveRoad.audio2 = road.AddComponent<AudioSource> ();
		moveRoad.saveId = saveIds;

		GameObject bike = new GameObject ("Player");
		bike.transform.position = new Vector3 (0, -3.13f, 0);
		Player player = bike.AddComponent<Player> ();
		// This unassigned source is the bike's first, so GetComponent<AudioSource> returns it
		// rather than audio or audio2.
		bike.AddComponent<AudioSource> ();
		bike.AddComponent<SpriteRenderer> ();
		bike.AddComponent<Rigidbody2D> ();
		player.audio = bike.AddComponent<AudioSource> ();
		player.audio2 = bike.AddComponent<AudioSource> ();
		player.players = new Sprite[] { new Sprite (), new Sprite (), new Sprite (), new Sprite () };
		player.fire = new GameObject[] { new GameObject ("fire1"), new GameObject ("fire2") };
		player.coinsText = new GameObject ("coins").AddComponent<Text> ();
		// Only pause is shown; gameOverPanel is made here hidden, and fire is skipped because it
		// is already set.
		Wire (player, "pause");
		player.gameOver = player.gameOverPanel.AddComponent<Text> ();
		player.gameOver.text = "Game Over";

		SpawnScript spawn1 = new GameObject ("Spawn1").AddComponent<SpawnScript> ();
		// Seven prefabs, Car1 to Car7, tagged enemy; only their clones reach the scene, which is
		// what Host's hit finds.
		spawn1.cars = Cars<MoveDown> ("Car");
		spawn1.positions = new Vector3[] { new Vector3 (0.6f, 6, 0), new Vector3 (1.5f, 6, 0) };
		spawn1.maxPositions = 2;
		spawn1.spawnWaits = new float[] { 2, 2.5f, 3, 3.5f };

		SpawnScript2 spawn2 = new GameObject ("Spawn2").AddComponent<SpawnScript2> ();
		spawn2.cars = Cars<MoveDown2> ("Oncoming");
		spawn2.positions = new Vector3[] { new Vector3 (-1.5f, 6, 0), new Vector3 (-0.6f, 6, 0) };
		spawn2.maxPositions = 2;
		spawn2.spawnWaits = new float[] { 2, 2.5f, 3, 3.5f };

		SpawnCoinScript spawnCoin = new GameObject ("SpawnCoin").AddComponent<SpawnCoinScript> ();
		// Tagged coin, so a clone can be hit by tag.
		spawnCoin.coin = Prefab ("Coin", "coin");
		spawnCoin.coin.AddComponent<MoveCoin> ();
		spawnCoin.positions = new Vector3[] { new Vector3 (-1.5f, 6, 0), new Vector3 (-0.5f, 6, 0), new Vector3 (0.5f, 6, 0), new Vector3 (1.5f, 6, 0) };
		spawnCoin.maxPositions = 4;

		SpawnSnowScript spawnSnow = new GameObject ("SpawnSnow").AddComponent<SpawnSnowScript> ();
		spawnSnow.snow = Prefab ("Snow", "Untagged");
		spawnSnow.snow.AddComponent<SnowFall> ();
	}

	public static void NameEntry () {
		HighScoreScript highScore = new GameObject ("HighScore").AddComponent<HighScoreScript> ();
		highScore.panels = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// All five start hidden; HighScoreScript.Start shows the one at its index.
			GameObject panel = highScore.panels [i] = new GameObject ("namePanel" + (i + 1));
			panel.SetActive (false);
			SavePanel savePanel = panel.AddComponent<SavePanel> ();
			panel.AddComponent<InputField> ();
			savePanel.saveId = saveIds [i];
			savePanel.saveBox = panel.AddComponent<Text> ();
		}
	}

	/// <summary>
	/// Each GameObject field not yet set gets an object of the field's name, hidden unless named in
	/// shown.
	/// </summary>
	static void Wire (MonoBehaviour script, params string[] shown) {
		// GetFields returns public instance fields only, and arrays fail the type test. Each
		// object is named after its field, which the button names Host looks for depend on.
		foreach (FieldInfo field in script.GetType ().GetFields ()) {
			if (field.FieldType == typeof (GameObject) && field.GetValue (script) == null) {
				GameObject gameObject = new GameObject (field.Name);
				gameObject.SetActive (shown.Contains (field.Name));
				field.SetValue (script, gameObject);
			}
		}
	}

	static GameObject[] Rows (string name) {
		// Five hidden objects named name plus 1 to 5.
		GameObject[] rows = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			rows [i] = new GameObject (name + (i + 1));
			rows [i].SetActive (false);
		}
		return rows;
	}

	static GameObject[] Cars<T> (string name) where T : MonoBehaviour, new () {
		GameObject[] cars = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			cars [i] = Prefab (name + (i + 1), "enemy");
			cars [i].AddComponent<T> ();
		}
		return cars;
	}

	static GameObject Prefab (string name, string tag) {
		GameObject prefab = new GameObject (name);
		prefab.tag = tag;
		// GameObject's constructor already added it to the scene; removing it keeps Start and
		// Update off it and hides it from Find, leaving only its Instantiate copies in play.
		Engine.Prefab (prefab);
		return prefab;
	}
}
