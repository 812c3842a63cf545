/*
 * Scrolls the road downward at a shared static pace and shows the score. Each time the road
 * travels one track length, it moves the rearmost of four track pieces ahead. The pace is also
 * pushed into MoveCoin, MoveDown, MoveDown2, SnowFall and Player.animWait, and one-shot spawn
 * flags tell the two spawners to shorten their waits. A 30-second timer raises the pace; the boost
 * and brake handlers snapshot it with SavePace and ramp it in 0.3-second steps, and SetBack ramps
 * it back. When Player sets gameEnd, Update ranks the score into five high scores kept in
 * PlayerPrefs, and notSetBack, set on a crash, turns the speed handlers into no-ops.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveRoad : MonoBehaviour {
	/// <summary>
	/// Road scroll speed in units per second, also copied into MoveCoin.speed; 0 means stopped,
	/// which Breake pairs with Player.isMove false.
	/// </summary>
	public static float speed;
	private float yPosition;
	public GameObject[] tracks;
	private float tracksYPosition;
	private int index;
	/// <summary>
	/// One-shot flags: SpawnScript and SpawnScript2 read them in Update, shorten their spawn waits
	/// once and reset them to false.
	/// </summary>
	public static bool spawn1;
	public static bool spawn2;
	public Text scoreText;
	/// <summary>
	/// Raised by Player by 10 per coin and written to scoreText every frame.
	/// </summary>
	public static int score;
	/// <summary>
	/// Ranks 1 (best) to 5, persisted in PlayerPrefs under HighScore1 to HighScore5.
	/// </summary>
	public static int highScore1;
	public static int highScore2;
	public static int highScore3;
	public static int highScore4;
	public static int highScore5;
	private SpawnScript spawnScript;
	/// <summary>
	/// "enemy" while Spawn1 points sit at y 6; "enemy1" once a brake takes MoveDown.speed to -1 and
	/// the points move to y -6.
	/// </summary>
	public static string carTag;
	public string[] saveId;

	/// <summary>
	/// Gate for SavePace, so only the first press of a boost or brake is snapshotted until a ramp
	/// back completes.
	/// </summary>
	private bool canSavePace;
	private float savedSpeed;
	private float savedCoinSpeed;
	private float savedCarSpeed;
	private float savedCar2Speed;
	private float savedSnowSpeed;
	private float savedAnimWait;
	private SpawnScript2 spawnScript2;
	/// <summary>
	/// Set by the button handlers and consumed by Update, which starts the matching 0.3-second
	/// ramp.
	/// </summary>
	private bool isIncrease;
	private bool isDecrease;
	/// <summary>
	/// Boost steps taken; IncreaseSpeed stops at 8, and SetBack resets it.
	/// </summary>
	private int totalIncrease;
	private float[] savedSpawnWaits1;
	private float[] savedSpawnWaits2;
	public AudioSource audio1;
	public AudioSource audio2;
	/// <summary>
	/// Set true by Player on a crash; every public handler checks it, and the ramps cancel
	/// themselves.
	/// </summary>
	public static bool notSetBack;
	/// <summary>
	/// 1 after boost, 2 after brake; SetBack uses it to pick the ramp back, and 0 starts none.
	/// </summary>
	private static int lastButton;

	void Start () {
		// The value already held in the static field is the fallback when a key is absent.
		highScore1 = PlayerPrefs.GetInt ("HighScore1", highScore1);
		highScore2 = PlayerPrefs.GetInt ("HighScore2", highScore2);
		highScore3 = PlayerPrefs.GetInt ("HighScore3", highScore3);
		highScore4 = PlayerPrefs.GetInt ("HighScore4", highScore4);
		highScore5 = PlayerPrefs.GetInt ("HighScore5", highScore5);
		// Next threshold: one track length (10.02) below the road's current height.
		yPosition = transform.position.y - 10.02f;
		// Local height for the next recycled track, three track lengths (3 × 10.02) up.
		tracksYPosition = 30.06f;
		index = 0;
		// Keeps the screen awake, since play is by tilt with no touches.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		spawn1 = false;
		spawn2 = false;

		// Starting paces: cars 3, second car set 6, road 5 (also used for coins), snow 7.
		MoveDown.speed = 3;
		MoveDown2.speed = 6;
		speed = 5;
		MoveCoin.speed = speed;
		SnowFall.speed = 7;
		score = 0;
		// Every 30 seconds the pace rises by one step until a brake to zero cancels this and
		// ChangeSpeed or the FirstSpeed ramp restarts it.
		InvokeRepeating ("ChangeSpeed", 30, 30);

		carTag = "enemy";

		// Snapshot cleared and canSavePace set so the first button press takes a fresh snapshot.
		savedSpeed = savedCoinSpeed = savedCarSpeed = savedCar2Speed = savedSnowSpeed = savedAnimWait = 0;
		canSavePace = true;
		isIncrease = false;
		isDecrease = false;
		totalIncrease = 0;
		notSetBack = false;
		lastButton = 0;
	}

	void Update () {
		// Ramps start here from the flags set by ChangeSpeed1 and Breake1.
		if (isIncrease) {
			isIncrease = false;
			InvokeRepeating ("IncreaseSpeed", 0.3f, 0.3f);
		}

		if (isDecrease) {
			isDecrease = false;
			InvokeRepeating ("DecreaseSpeed", 0.3f, 0.3f);
		}

		// Example: the road starts at y 0, so the threshold is -10.02. On passing it, track 0 goes
		// to local 30.06, the threshold becomes -20.04 and the next track goes to 40.08.
		if (transform.position.y <= yPosition) {
			yPosition = transform.position.y - 10.02f;
			tracks [index].transform.localPosition = new Vector3 (0, tracksYPosition, 0);
			tracksYPosition = tracksYPosition + 10.02f;
			index++;
			// Wraps after four pieces, so tracks must hold at least four entries.
			if (index >= 4) {
				index = 0;
			}
		}
		transform.Translate (Vector3.down * speed * Time.deltaTime);

		scoreText.text = "" + score;

		// Handshake with Player.GameOver; the flag is cleared so the ranking runs once per game.
		if (Player.gameEnd) {
			Player.gameEnd = false;
			CancelInvoke ("BoostUp");
			Debug.Log ("Current  " + score);

			// Reloaded from PlayerPrefs so the ranking works on the stored table.
			highScore1 = PlayerPrefs.GetInt ("HighScore1", highScore1);
			highScore2 = PlayerPrefs.GetInt ("HighScore2", highScore2);
			highScore3 = PlayerPrefs.GetInt ("HighScore3", highScore3);
			highScore4 = PlayerPrefs.GetInt ("HighScore4", highScore4);
			highScore5 = PlayerPrefs.GetInt ("HighScore5", highScore5);

			// Each branch covers one rank band and shifts the lower ranks down. Later branches see
			// the shifted values, but only ranks below the matched one change, so with ordered
			// ranks one branch matches. Example: ranks 100, 80, 60, 40, 20 and score 50 match only
			// the second band, giving 100, 80, 60, 50, 40. On a first run, with all ranks 0, a
			// score of 0 lands at rank 1. A score equal to rank 5 but below rank 4 is not
			// recorded.
			if ((score > highScore5) && (score < highScore4)) {
				highScore5 = score;
				PlayerPrefs.SetInt ("HighScore5", highScore5);
				PlayerPrefs.Save ();
				// HighScoreScript.index is the 0-based rank, and isInput makes Player.GameUp load
				// scene 2 instead of 0.
				HighScoreScript.index = 4;
				Player.isInput = true;
			}
			if ((score >= highScore4) && (score < highScore3)) {
				highScore5 = highScore4;
				PlayerPrefs.SetInt ("HighScore5", highScore5);
				PlayerPrefs.Save ();
				highScore4 = score;
				PlayerPrefs.SetInt ("HighScore4", highScore4);
				PlayerPrefs.Save ();
				HighScoreScript.index = 3;
				Player.isInput = true;
			}
			if ((score >= highScore3) && (score < highScore2)) {
				highScore5 = highScore4;
				PlayerPrefs.SetInt ("HighScore5", highScore5);
				PlayerPrefs.Save ();
				highScore4 = highScore3;
				PlayerPrefs.SetInt ("HighScore4", highScore4);
				PlayerPrefs.Save ();
				highScore3 = score;
				PlayerPrefs.SetInt ("HighScore3", highScore3);
				PlayerPrefs.Save ();
				HighScoreScript.index = 2;
				Player.isInput = true;
			}
			if ((score >= highScore2) && (score < highScore1)) {
				highScore5 = highScore4;
				PlayerPrefs.SetInt ("HighScore5", highScore5);
				PlayerPrefs.Save ();
				highScore4 = highScore3;
				PlayerPrefs.SetInt ("HighScore4", highScore4);
				PlayerPrefs.Save ();
				highScore3 = highScore2;
				PlayerPrefs.SetInt ("HighScore3", highScore3);
				PlayerPrefs.Save ();
				highScore2 = score;
				PlayerPrefs.SetInt ("HighScore2", highScore2);
				PlayerPrefs.Save ();
				HighScoreScript.index = 1;
				Player.isInput = true;
			}
			if (score >= highScore1) {
				highScore5 = highScore4;
				PlayerPrefs.SetInt ("HighScore5", highScore5);
				PlayerPrefs.Save ();
				highScore4 = highScore3;
				PlayerPrefs.SetInt ("HighScore4", highScore4);
				PlayerPrefs.Save ();
				highScore3 = highScore2;
				PlayerPrefs.SetInt ("HighScore3", highScore3);
				PlayerPrefs.Save ();
				highScore2 = highScore1;
				PlayerPrefs.SetInt ("HighScore2", highScore2);
				PlayerPrefs.Save ();
				highScore1 = score;
				PlayerPrefs.SetInt ("HighScore1", highScore1);
				PlayerPrefs.Save ();
				HighScoreScript.index = 0;
				Player.isInput = true;
			}
			Debug.Log ("P1   " + PlayerPrefs.GetInt ("HighScore1", highScore1));
			Debug.Log ("P2   " + PlayerPrefs.GetInt ("HighScore2", highScore2));
			Debug.Log ("P3   " + PlayerPrefs.GetInt ("HighScore3", highScore3));
			Debug.Log ("P4   " + PlayerPrefs.GetInt ("HighScore4", highScore4));
			Debug.Log ("P5   " + PlayerPrefs.GetInt ("HighScore5", highScore5));
		}
	}

	/// <summary>
	/// Boost button: remembers the pace once through SavePace, then ramps up via IncreaseSpeed;
	/// lastButton 1 tells SetBack to ramp back down.
	/// </summary>
	public void ChangeSpeed1() {
		if (!notSetBack) {
			audio1.Play();
			// Looping lasts until SetBack turns it off.
			audio1.loop = true;
			SavePace ();
			isIncrease = true;
			lastButton = 1;
		}
	}

	/// <summary>
	/// Brake button: same snapshot, then ramps down to zero; lastButton 2 tells SetBack to ramp
	/// back up.
	/// </summary>
	public void Breake1() {
		if (!notSetBack) {
			audio2.Play();
			audio2.loop = true;
			SavePace ();
			isDecrease = true;
			lastButton = 2;
		}
	}

	/// <summary>
	/// One pace step: road, coin, car, second-car and snow speeds each rise by 1.
	/// </summary>
	public void ChangeSpeed() {
		if (!notSetBack) {
			audio1.Play();

			// Leaving a stop restarts the 30-second timer that Breake cancelled at zero, and lets
			// the player steer again.
			if (speed == 0) {
				Player.isMove = true;
				InvokeRepeating ("ChangeSpeed", 30, 30);
			}
			// A shorter animWait makes Player's lean steps faster; from 0.05 it falls by 0.005 per
			// step to about 0.02.
			if (Player.animWait > 0.02) {
				Player.animWait -= 0.005f;
			}
			speed += 1;
			MoveCoin.speed = speed;
			MoveDown.speed += 1;
			MoveDown2.speed += 1;
			SnowFall.speed += 1;
			// Tells both spawners to shorten their waits once.
			spawn1 = true;
			spawn2 = true;

			// Example: with cars at 3 and road at 5, five brakes leave cars at -2 and road at 0,
			// so the third step back brings cars to 1 and turns the spawn points back to the top.
			if (MoveDown.speed == 1) {
				carTag = "enemy";
				spawnScript = GameObject.Find ("Spawn1").GetComponent<SpawnScript> ();
				for (int i = 0; i < spawnScript.positions.Length; i++) {
					spawnScript.positions [i] = new Vector3 (spawnScript.positions [i].x, 6, 0);
				}
			}
		}
	}

	public void Breake() {
		if (!notSetBack) {
			audio2.Play();

			// Lowers only road, coin and car speeds; second-car and snow speeds stay.
			if (speed > 0) {
				speed -= 1;
				MoveCoin.speed = speed;
				MoveDown.speed -= 1;
				if (Player.animWait < 0.05) {
					Player.animWait += 0.005f;
				}
				// Example: cars at 3 reach -1 on the fourth brake, while the road is still at 1.
				if (MoveDown.speed == -1) {
					carTag = "enemy1";
					spawnScript = GameObject.Find ("Spawn1").GetComponent<SpawnScript> ();
					for (int i = 0; i < spawnScript.positions.Length; i++) {
						spawnScript.positions [i] = new Vector3 (spawnScript.positions [i].x, -6, 0);
					}
				}

				// At a full stop, steering is blocked, coins keep moving at 1 and the pace timer
				// stops.
				if (speed == 0) {
					Player.isMove = false;
					MoveCoin.speed = 1;
					CancelInvoke ("ChangeSpeed");
				}
			}
		}
	}

	/// <summary>
	/// Releasing boost or brake: stops the ramps, restores the spawn waits and animation delay from
	/// the SavePace snapshot, and ramps the pace back to the snapshot.
	/// </summary>
	public void SetBack() {
		if (!notSetBack) {
			audio1.loop = false;
			audio2.loop = false;
			Debug.Log ("Set Back");
			CancelInvoke ("IncreaseSpeed");
			CancelInvoke ("DecreaseSpeed");
			CancelInvoke ("BoostUp");
			spawnScript = GameObject.Find ("Spawn1").GetComponent<SpawnScript> ();
			// Needs a snapshot from SavePace first; both saved arrays stay null until a button
			// handler runs it.
			for (int i = 0; i < savedSpawnWaits1.Length; i++) {
				spawnScript.spawnWaits [i] = savedSpawnWaits1 [i];
			}
			// A brake that left Spawn1 flipped is undone at once; the car speed itself comes back
			// through FirstSpeed.
			if (spawnScript.positions [0].y == -6) {
				carTag = "enemy";
				spawnScript = GameObject.Find ("Spawn1").GetComponent<SpawnScript> ();
				for (int i = 0; i < spawnScript.positions.Length; i++) {
					spawnScript.positions [i] = new Vector3 (spawnScript.positions [i].x, 6, 0);
				}
			}
			spawnScript2 = GameObject.Find ("Spawn2").GetComponent<SpawnScript2> ();
			for (int i = 0; i < savedSpawnWaits2.Length; i++) {
				spawnScript2.spawnWaits [i] = savedSpawnWaits2 [i];
			}
			// Boost ramps down and brake ramps up, each one step per 0.3 seconds.
			if (lastButton == 1) {
				InvokeRepeating ("InitialSpeed", 0.3f, 0.3f);
			} else if (lastButton == 2) {
				InvokeRepeating ("FirstSpeed", 0.3f, 0.3f);
			}
			// Restored immediately, and steering is allowed even if the pace is still zero.
			Player.animWait = savedAnimWait;
			totalIncrease = 0;
			Player.isMove = true;
		}
	}

	private void InitialSpeed() {
		if (!notSetBack) {
			// Stops one step above the snapshot. Example: saved 7 and boosted to 15 takes seven
			// ticks, 15 down to 8.
			if (speed > savedSpeed + 1) {
				speed -= 1;
				MoveCoin.speed = speed;
				MoveDown.speed -= 1;
				MoveDown2.speed -= 1;
				SnowFall.speed -= 1;
			} else if (speed <= savedSpeed + 1) {
				// The final tick also shortens both spawners' waits once more.
				spawn1 = true;
				spawn2 = true;
				CancelInvoke ("InitialSpeed");
				canSavePace = true;
			}
		} else {
			CancelInvoke ("InitialSpeed");
		}
	}

	private void FirstSpeed() {
		if (!notSetBack) {
			// Raises only road, coin and car speeds, mirroring what Breake lowered.
			if (speed < savedSpeed) {
				// Restarts the 30-second timer that Breake cancelled when the pace hit zero.
				if (speed == 0) {
					InvokeRepeating ("ChangeSpeed", 30, 30);
				}
				speed += 1;
				MoveCoin.speed = speed;
				MoveDown.speed += 1;
				if (MoveDown.speed == 1) {
					carTag = "enemy";
					spawnScript = GameObject.Find ("Spawn1").GetComponent<SpawnScript> ();
					for (int i = 0; i < spawnScript.positions.Length; i++) {
						spawnScript.positions [i] = new Vector3 (spawnScript.positions [i].x, 6, 0);
					}
				}
			} else if (speed >= savedSpeed) {
				CancelInvoke ("FirstSpeed");
				canSavePace = true;
			}
		} else {
			CancelInvoke ("FirstSpeed");
			canSavePace = true;
		}
	}

	/// <summary>
	/// Snapshot is taken only while canSavePace is true, so a second press during a ramp keeps the
	/// first pace; the InitialSpeed or FirstSpeed ramp sets canSavePace again when done.
	/// </summary>
	private void SavePace() {
		if (canSavePace) {
			canSavePace = false;
			savedSpeed = speed;
			savedCoinSpeed = MoveCoin.speed;
			savedCarSpeed = MoveDown.speed;
			savedCar2Speed = MoveDown2.speed;
			savedSnowSpeed = SnowFall.speed;
			spawnScript = GameObject.Find ("Spawn1").GetComponent<SpawnScript> ();
			// Copies the arrays element by element, so later shortening by the spawners leaves the
			// snapshot intact.
			savedSpawnWaits1 = new float[spawnScript.spawnWaits.Length];
			for (int i = 0; i < savedSpawnWaits1.Length; i++) {
				savedSpawnWaits1 [i] = spawnScript.spawnWaits [i];
			}
			spawnScript2 = GameObject.Find ("Spawn2").GetComponent<SpawnScript2> ();
			savedSpawnWaits2 = new float[spawnScript2.spawnWaits.Length];
			for (int i = 0; i < savedSpawnWaits2.Length; i++) {
				savedSpawnWaits2 [i] = spawnScript2.spawnWaits [i];
			}
			savedAnimWait = Player.animWait;
		}
	}

	/// <summary>
	/// Each tick is a full ChangeSpeed, so one boost adds 8 steps over about 2.4 seconds.
	/// </summary>
	private void IncreaseSpeed() {
		if (!notSetBack) {
			ChangeSpeed ();
			totalIncrease += 1;
			if (totalIncrease == 8) {
				CancelInvoke ("IncreaseSpeed");
			}
		}
	}

	/// <summary>
	/// Like a ChangeSpeed step but without animWait or spawn-flag changes; it stops when
	/// totalIncrease reaches 12.
	/// </summary>
	private void BoostUp() {
		if (!notSetBack) {
			totalIncrease += 1;
			speed += 1;
			MoveCoin.speed = speed;
			MoveDown.speed += 1;
			MoveDown2.speed += 1;
			SnowFall.speed += 1;
			if(totalIncrease == 12) {
				CancelInvoke ("BoostUp");
				Debug.Log (totalIncrease);
			}
		}
	}

	/// <summary>
	/// Example: from pace 5 it takes five ticks, about 1.5 seconds, to reach zero.
	/// </summary>
	private void DecreaseSpeed() {
		Breake ();
		if (speed == 0) {
			CancelInvoke ("DecreaseSpeed");
		}
	}
}
