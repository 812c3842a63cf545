/*
 * Drives the player bike. Each frame it pins the bike's height, steers by the device's tilt within
 * the road edges, and starts a timed lean animation for the current tilt band. Lean state is a
 * step counter shared by five animations, which hand control back through the isLeft and isRight
 * flags. Hitting a car stops every shared speed, locks MoveRoad through notSetBack and opens the
 * game-over panel, showing an interstitial every second crash. A coin adds to score and saved
 * coins. GameOver hands off to MoveRoad through gameEnd and then picks the next scene from
 * isInput.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class Player : MonoBehaviour {
	private AdBanner adBanner;
	/// <summary>
	/// When false, Update skips all steering; MoveRoad clears it at pace zero, and a crash clears
	/// it too.
	/// </summary>
	public static bool isMove;
	public AudioSource audio;
	public Sprite[] players;
	public Text gameOver;
	public GameObject[] fire;
	private int fireIndex;
	private int playerIndex;
	private bool isLeft;
	private bool isRight;
	private bool isStraight;
	private bool isLeft2;
	private bool isRight2;
	/// <summary>
	/// Lean in 2-degree steps, positive when leaning left (z rising), kept between -8 and 8.
	/// </summary>
	private static int count;
	public Transform target;
	private bool isOver;
	public static bool gameEnd;
	public static int coins;
	public Text coinsText;
	/// <summary>
	/// Gate the spawner coroutines; these are separate from MoveRoad's flags of the same names.
	/// </summary>
	public static bool spawn1;
	public static bool spawn2;
	/// <summary>
	/// Interval of the lean animation ticks; MoveRoad moves it between about 0.02 and 0.05.
	/// </summary>
	public static float animWait;
	public static bool isInput;
	public AudioSource audio2;
	public GameObject pause;
	public GameObject gameOverPanel;
	/// <summary>
	/// Static, so it carries across scene reloads and counts crashes for the ad rhythm.
	/// </summary>
	private static int ad_Counter = 0;


	void Start () {
		adBanner = GameObject.Find ("Scriptmanager(Clone)").GetComponent<AdBanner> ();
		adBanner.CreateInterstitial ();


		// Values 1 to 4 pick a sprite; any other value keeps the sprite set on the object.
		if (MainScript.bike == 1) {
			GetComponent<SpriteRenderer> ().sprite = players [0];
		}
		if (MainScript.bike == 2) {
			GetComponent<SpriteRenderer> ().sprite = players [1];
		}
		if (MainScript.bike == 3) {
			GetComponent<SpriteRenderer> ().sprite = players [2];
		}
		if (MainScript.bike == 4) {
			GetComponent<SpriteRenderer> ().sprite = players [3];
		}
		isMove = true;
		fireIndex = 0;
		playerIndex = 4;
		isLeft = true;
		isRight = true;
		isStraight = true;
		isLeft2 = true;
		isRight2 = true;
		count = 0;
		InvokeRepeating ("FireAnimation", 0.2f, 0.05f);
		isOver = false;
		gameEnd = false;
		coins = PlayerPrefs.GetInt ("Coins", coins);
		coinsText.text = "" + coins;
		spawn1 = true;
		spawn2 = true;
		animWait = 0.05f;
	}

	void Update () {
		// Height is fixed at -3.13 each frame, so collisions cannot push the bike up or down.
		transform.position = new Vector3 (transform.position.x, -3.13f, 0);
		if (isMove) {
			if (transform.position.x < 1.95) {
				if (transform.position.x > -1.95) {
					
					// Moves acceleration.x / 8 units each frame; for example, a tilt of 0.4 moves
					// it 0.05 units.
					transform.Translate (Input.acceleration.x / 8, 0f, 0f);

					// Bands: 0.2 to 0.4 leans 4 steps, beyond 0.4 leans 8, and within 0.1
					// straightens. Tilts between 0.1 and 0.2, or exactly on a band edge, start
					// nothing. Each start clears all flags, so only one animation runs until it
					// finishes.
					if ((Input.acceleration.x < -0.2) && (Input.acceleration.x > -0.4) && (isLeft == true)) {
						isLeft = false;
						isLeft2 = false;
						isRight = false;
						isRight2 = false;
						isStraight = false;
						InvokeRepeating ("LeftAnimation", animWait, animWait);
					}
					if ((Input.acceleration.x < -0.4) && (isLeft2 == true)) {
						isLeft = false;
						isLeft2 = false;
						isRight = false;
						isRight2 = false;
						isStraight = false;
						InvokeRepeating ("LeftAnimation2", animWait, animWait);
					}
					if ((Input.acceleration.x > 0.2) && (Input.acceleration.x < 0.4) && (isRight == true)) {
						isLeft = false;
						isLeft2 = false;
						isRight = false;
						isRight2 = false;
						isStraight = false;
						InvokeRepeating ("RightAnimation", animWait, animWait);
					}
					if ((Input.acceleration.x > 0.4) && (isRight2 == true)) {
						isLeft = false;
						isLeft2 = false;
						isRight = false;
						isRight2 = false;
						isStraight = false;
						InvokeRepeating ("RightAnimation2", animWait, animWait);
					}
					if ((Input.acceleration.x > -0.1) && (Input.acceleration.x < 0.1) && (isStraight == true)) {
						isLeft = false;
						isLeft2 = false;
						isRight = false;
						isRight2 = false;
						isStraight = false;
						InvokeRepeating ("StraightAnimation", animWait, animWait);
					}
				} 
			}
			// Pulls the bike back to ±1.94 so the next frame's range check passes again.
			if (transform.position.x < -1.95) {
				transform.position = new Vector3 (-1.94f, transform.position.y, transform.position.z);
			}
			if (transform.position.x > 1.95) {
				transform.position = new Vector3 (1.94f, transform.position.y, transform.position.z);
			}
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		// These are the two tags MoveRoad assigns to cars.
		if (coll.gameObject.tag == "enemy" || coll.gameObject.tag == "enemy1") {
			ad_Counter++;
			// The interstitial shows on even counts: the 2nd, 4th and later crashes.
			if (ad_Counter % 2 == 0) {
			adBanner = GameObject.Find ("Scriptmanager(Clone)").GetComponent<AdBanner> ();
				adBanner.ShowInterstital();
			}
			GetComponent<Rigidbody2D> ().isKinematic = true;
			Handheld.Vibrate ();
			isMove = false;
			spawn1 = false;
			spawn2 = false;
			SnowFall.speed = 0;
			MoveDown2.speed = 0;
			MoveDown.speed = 0;
			MoveCoin.speed = 0;
			MoveRoad.speed = 0;
			isInput = false;
			// Freezes MoveRoad's handlers, so a held button cannot restart movement.
			MoveRoad.notSetBack = true;
			audio2.Stop();
			Invoke ("ResetVolume", 1);

			GetComponent<AudioSource> ().Play ();
			pause.SetActive(false);
			gameOverPanel.SetActive(true);
		}

		// Each coin gives 10 score and 2 coins, and coins are saved at once.
		if (coll.gameObject.tag == "coin") {
			MoveRoad.score += 10;
			audio.Play ();
			coins += 2;
			PlayerPrefs.SetInt ("Coins", coins);
			PlayerPrefs.Save ();
			coinsText.text = "" + coins;
			Destroy (coll.gameObject);
		}
	}

	private void ResetVolume() {
		audio2.Play ();
	}

	private void FireAnimation() {
		// Alternates fire[0] and fire[1] every 0.05 seconds, so fire needs two entries.
		if (fireIndex == 0) {
			fire [fireIndex].SetActive (true);
			fire [fireIndex + 1].SetActive (false);
		}
		if (fireIndex == 1) {
			fire [fireIndex].SetActive (true);
			fire [fireIndex - 1].SetActive (false);
		}
		fireIndex++;
		if (fireIndex > 1) {
			fireIndex = 0;
		}
	}

	private void GameOverMessage() {
		// Each call flips whether the game-over text is shown.
		isOver = !isOver;
		gameOver.enabled = isOver;
	}



	public void GameOver() {
		// MoveRoad's next Update ranks the score and may set isInput before GameUp reads it one
		// second later.
		gameEnd = true;
		Invoke ("GameUp", 1f);
	}

	private void GameUp() {
		if (isInput) {
			Application.LoadLevel (2);
		} else {
			Application.LoadLevel (0);
		}
	}


	/// <summary>
	/// Moves count toward 4, one 2-degree step per tick, coming down from 8 if needed. On arrival
	/// it re-enables every band but its own, so holding the same tilt does not restart it. Example:
	/// from 0, four ticks give 8 degrees.
	/// </summary>
	private void LeftAnimation() {
		if (count < 4) {
			transform.eulerAngles = new Vector3 (0f, 0f, transform.eulerAngles.z + 2);
			count++;
		}
		if (count > 4) {
			transform.eulerAngles = new Vector3 (0f, 0f, transform.eulerAngles.z - 2);
			count--;
		}
		if (count == 4) {
			isRight = true;
			isStraight = true;
			isRight2 = true;
			isLeft2 = true;
			CancelInvoke ("LeftAnimation");
		}
	}

	/// <summary>
	/// Counts up to 8 (16 degrees) and then re-enables every band but its own.
	/// </summary>
	private void LeftAnimation2() {
		if (count < 8) {
			transform.eulerAngles = new Vector3 (0f, 0f, transform.eulerAngles.z + 2);
			count++;
		}

		if (count == 8) {
			isRight = true;
			isStraight = true;
			isRight2 = true;
			isLeft = true;
			CancelInvoke ("LeftAnimation2");
		}
	}

	/// <summary>
	/// Mirror of LeftAnimation toward -4.
	/// </summary>
	private void RightAnimation() {
		if (count > -4) {
			transform.eulerAngles = new Vector3 (0f, 0f, transform.eulerAngles.z - 2);
			count--;
		}
		if (count < -4) {
			transform.eulerAngles = new Vector3 (0f, 0f, transform.eulerAngles.z + 2);
			count++;
		}
		if (count == -4) {
			isRight2 = true;
			isStraight = true;
			isLeft = true;
			isLeft2 = true;
			CancelInvoke ("RightAnimation");
		}
	}

	/// <summary>
	/// Mirror of LeftAnimation2 toward -8.
	/// </summary>
	private void RightAnimation2() {
		if (count > -8) {
			transform.eulerAngles = new Vector3 (0f, 0f, transform.eulerAngles.z - 2);
			count--;
		}

		if (count == -8) {
			isRight = true;
			isStraight = true;
			isLeft2 = true;
			isLeft = true;
			CancelInvoke ("RightAnimation2");
		}
	}

	/// <summary>
	/// Steps count back to 0, whichever side it leans, then re-enables all bands.
	/// </summary>
	private void StraightAnimation() {
		if (count > 0) {
			transform.eulerAngles = new Vector3 (0f, 0f, transform.eulerAngles.z - 2);
			count--;
		}
		if (count < 0) {
			transform.eulerAngles = new Vector3 (0f, 0f, transform.eulerAngles.z + 2);
			count++;
		}
		if (count == 0) {
			isLeft = true;
			isRight = true;
			isRight2 = true;
			isLeft2 = true;
			CancelInvoke ("StraightAnimation");
		}
	}

}
