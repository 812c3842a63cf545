/*
 * Drives the main menu scene. It loads coins, the five high scores, their names and the unlock
 * flags from PlayerPrefs, then turns panels on and off as the player moves from the title buttons
 * to mode, background and bike choice, before loading scene 1. Choices pass between screens and
 * scenes through static fields (mode, background, bike, quit), which Start resets to 0. Purchases
 * and unlocks are written back to PlayerPrefs as soon as they happen. The shop checks background
 * == 0 to tell whether a locked item is a background or a bike.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainScript : MonoBehaviour {

	public GameObject adbanner_Prefab;
	/// <summary>
	/// Static, so it keeps its value when the scene reloads; the banner prefab is created only on
	/// the first Start in a run, not on each return to the menu.
	/// </summary>
	private static bool isbannerAdded = false;

	/// <summary>
	/// These arrays and saveId, score and nam each hold one entry per high-score slot in rank
	/// order; Start and HighScore index 0 to 4, so each needs at least five items.
	/// </summary>
	public Text[] highScoreText;

	public GameObject play;
	public GameObject highScore;
	public GameObject setting;

	public GameObject normal;
	public GameObject classic;

	public GameObject bg1;
	public GameObject bg2;
	public GameObject bg3;
	public GameObject bg4;
	
	public GameObject bike1;
	public GameObject bike2;
	public GameObject bike3;
	public GameObject bike4;

	public GameObject lockBg2;
	public GameObject lockBg3;
	public GameObject lockBg4;
	
	public GameObject lockBike2;
	public GameObject lockBike3;
	public GameObject lockBike4;

	public GameObject bg2Image;
	public GameObject bg3Image;
	public GameObject bg4Image;
	
	public GameObject bike2Image;
	public GameObject bike3Image;
	public GameObject bike4Image;

	public GameObject scoreImage;

	public GameObject[] score;

	public GameObject soundOn;
	public GameObject soundOff;

	public GameObject shopPanel;

	public GameObject share;
	public GameObject back;

	/// <summary>
	/// Chosen background 1 to 4, or 0 while none is chosen; Back and Shop also read 0 as meaning
	/// the background screen is the one showing.
	/// </summary>
	public static int background;
	/// <summary>
	/// 0 while the title buttons show, which lets Escape quit; Play, HighScore and Setting set it
	/// to 1.
	/// </summary>
	private static int quit;

	public string[] saveId;
	public Text[] names;
	public GameObject[] nam;

	public static int bike = 0;

	/// <summary>
	/// Unlock flags: 1 means bought, and any other value, including 0 when the key is absent,
	/// leaves the item locked.
	/// </summary>
	private static int bike2Lock;
	private static int bike3Lock;
	private static int bike4Lock;

	private static int bg2Lock;
	private static int bg3Lock;
	private static int bg4Lock;

	/// <summary>
	/// Slot (2 to 4) of the locked item the shop panel is open for; 0 when none, and Buy ignores
	/// any other value.
	/// </summary>
	private int item_Number = 0;

	/// <summary>
	/// 0 on the menu, 1 after choosing the mode that goes through background and bike choice, 2 for
	/// the mode that loads scene 1 at once.
	/// </summary>
	public static int mode = 0;

	public AudioSource audio;

	public GameObject instructions;
	/// <summary>
	/// Static, so the instruction panel appears only on the first Normal press in a run;
	/// CancelInstructions sets it to 1, and instruct2 does the same for Classic.
	/// </summary>
	private static int instruct = 0;

	public GameObject facebookPanel;
	
	public GameObject instructions2;
	private static int instruct2 = 0;

	public GameObject shopError;

	public Text coinsText;
	public Text errorText;

	public Text coinText;
	public GameObject coinImage;

	void Start() {

		// Each read passes the current static value as the default, so a missing key leaves that
		// value unchanged.
		Player.coins = PlayerPrefs.GetInt ("Coins", Player.coins);

		MoveRoad.highScore1 = PlayerPrefs.GetInt ("HighScore1", MoveRoad.highScore1);
		highScoreText [0].text = MoveRoad.highScore1.ToString ();
		MoveRoad.highScore2 = PlayerPrefs.GetInt ("HighScore2", MoveRoad.highScore2);
		highScoreText [1].text = MoveRoad.highScore2.ToString ();
		MoveRoad.highScore3 = PlayerPrefs.GetInt ("HighScore3", MoveRoad.highScore3);
		highScoreText [2].text = MoveRoad.highScore3.ToString ();
		MoveRoad.highScore4 = PlayerPrefs.GetInt ("HighScore4", MoveRoad.highScore4);
		highScoreText [3].text = MoveRoad.highScore4.ToString ();
		MoveRoad.highScore5 = PlayerPrefs.GetInt ("HighScore5", MoveRoad.highScore5);
		highScoreText [4].text = MoveRoad.highScore5.ToString ();

		bg2Lock = PlayerPrefs.GetInt ("bg2", bg2Lock);
		bg3Lock = PlayerPrefs.GetInt ("bg3", bg3Lock);
		bg4Lock = PlayerPrefs.GetInt ("bg4", bg4Lock);

		bike2Lock = PlayerPrefs.GetInt ("bike2", bike2Lock);
		bike3Lock = PlayerPrefs.GetInt ("bike3", bike3Lock);
		bike4Lock = PlayerPrefs.GetInt ("bike4", bike4Lock);

		for (int x = 0; x < 5; x++) {
			// saveId[x] is the key for slot x; the name already held in the static array stays
			// when that key is absent.
			HighScoreScript.names [x] = PlayerPrefs.GetString (saveId [x], HighScoreScript.names [x]);
			names [x].text = HighScoreScript.names [x];
		}

		Debug.Log ("Start");

		if (!isbannerAdded) {
			Instantiate (adbanner_Prefab);
		}
		
		isbannerAdded = true;
		background = 0;
		quit = 0;
		bike = 0;

		Player.isInput = false;
		// SavePanel sets isHigh after storing a new name and reloads this scene; in that case the
		// menu opens straight on the share prompt, because HighScore sees isInput set.
		if (HighScoreScript.isHigh) {
			HighScoreScript.isHigh = false;
			Player.isInput = true;
			HighScore ();
		}
		item_Number = 0;
		mode = 0;
	}

	void Update () {

		// Escape quits only from the title buttons; on any sub-screen quit is 1.
		if (Input.GetKey (KeyCode.Escape) && quit == 0) {
			Application.Quit ();
		}

		// Coins are reread from PlayerPrefs every frame, so the counter shows purchases without an
		// explicit refresh.
		Player.coins = PlayerPrefs.GetInt ("Coins", Player.coins);
		coinText.text = Player.coins.ToString ();
	}

	public void Play() {
		normal.SetActive (true);
		classic.SetActive (true);
		back.SetActive (true);
		setting.SetActive (false);
		highScore.SetActive (false);
		play.SetActive (false);

		quit = 1;
	}
	/// <summary>
	/// The first press shows the instructions and hides Back; once instruct is 1, it sets mode 1
	/// and moves on to background choice.
	/// </summary>
	public void Normal() {
		if (instruct == 0) {
			instructions.SetActive(true);
			back.SetActive(false);
		} else if (instruct == 1) {
			mode = 1;
			ShowBackground ();
		}
	}
	public void Classic() {
		if (instruct2 == 0) {
			instructions2.SetActive(true);
			back.SetActive(false);
		} else if (instruct2 == 1) {
			mode = 2;
			Application.LoadLevel (1);
		}
	}

	/// <summary>
	/// Shows all four background buttons and puts a lock button and image over each locked one
	/// (prefs value not 1); the first background has no lock.
	/// </summary>
	void ShowBackground() {
		bg1.SetActive (true);
		bg2.SetActive (true);
		bg3.SetActive (true);
		bg4.SetActive (true);
		
		bg2Lock = PlayerPrefs.GetInt ("bg2", bg2Lock);
		if (bg2Lock != 1) {
			bg2Image.SetActive (true);
			lockBg2.SetActive (true);
		}
		bg3Lock = PlayerPrefs.GetInt ("bg3", bg3Lock);
		if (bg3Lock != 1) {
			bg3Image.SetActive (true);
			lockBg3.SetActive (true);
		}
		bg4Lock = PlayerPrefs.GetInt ("bg4", bg4Lock);
		if (bg4Lock != 1) {
			bg4Image.SetActive (true);
			lockBg4.SetActive (true);
		}

		normal.SetActive (false);
		classic.SetActive (false);
	}

	/// <summary>
	/// Works in two passes: with Player.isInput set it shows the share prompt, and No later calls
	/// it again with the flag cleared, which shows the board. A name label appears only for a slot
	/// whose score is above 0.
	/// </summary>
	public void HighScore() {
		if (Player.isInput) {
			facebookPanel.SetActive (true);
			back.SetActive (false);
		} else {
			scoreImage.SetActive (true);
			
			share.SetActive (true);
			for (int x = 0; x < 5; x++) {
				score [x].SetActive (true);
			}
			MoveRoad.highScore1 = PlayerPrefs.GetInt ("HighScore1", MoveRoad.highScore1);
			if (MoveRoad.highScore1 > 0) {
				nam [0].SetActive (true);
			}
			MoveRoad.highScore2 = PlayerPrefs.GetInt ("HighScore2", MoveRoad.highScore2);
			if (MoveRoad.highScore2 > 0) {
				nam [1].SetActive (true);
			}
			MoveRoad.highScore3 = PlayerPrefs.GetInt ("HighScore3", MoveRoad.highScore3);
			if (MoveRoad.highScore3 > 0) {
				nam [2].SetActive (true);
			}
			MoveRoad.highScore4 = PlayerPrefs.GetInt ("HighScore4", MoveRoad.highScore4);
			if (MoveRoad.highScore4 > 0) {
				nam [3].SetActive (true);
			}
			MoveRoad.highScore5 = PlayerPrefs.GetInt ("HighScore5", MoveRoad.highScore5);
			if (MoveRoad.highScore5 > 0) {
				nam [4].SetActive (true);
			}
			back.SetActive (true);
		}
		// Cleared on both paths, so the next call shows the board.
		Player.isInput = false;
				setting.SetActive (false);
				highScore.SetActive (false);
				play.SetActive (false);
		coinImage.SetActive (false);
				quit = 1;
	}
	public void Setting() {
		soundOn.SetActive (true);
		soundOff.SetActive (true);
		back.SetActive (true);
		setting.SetActive (false);
		highScore.SetActive (false);
		play.SetActive (false);

		quit = 1;
	}
	/// <summary>
	/// Each background button records its number and moves on to bike choice; from then on
	/// background is nonzero, which Back and Shop read.
	/// </summary>
	public void Bg1() {
		background = 1;
		Bikes ();
	}
	public void Bg2() {
		background = 2;
		Bikes ();
	}
	public void Bg3() {
		background = 3;
		Bikes ();
	}
	public void Bg4() {
		background = 4;
		Bikes ();
	}

	public void Bike1() {
		audio.Play ();
		bike = 1;
		// Starts the click sound, then waits 0.2 seconds before loading scene 1, so the sound
		// begins before the load.
		Invoke ("NextLevel", 0.2f);
	}
	public void Bike2() {
		audio.Play ();
		bike = 2;
		Invoke ("NextLevel", 0.2f);
	}
	public void Bike3() {
		audio.Play ();
		bike = 3;
		Invoke ("NextLevel", 0.2f);
	}
	public void Bike4() {
		audio.Play ();
		bike = 4;
		Invoke ("NextLevel", 0.2f);
	}
	void NextLevel() {
		Application.LoadLevel (1);
	}

	/// <summary>
	/// A lock button calls this with its slot. LockBg2 and LockBike2 do the same work; Shop tells
	/// backgrounds from bikes by whether background is still 0.
	/// </summary>
	public void LockBg2(int slot) {
		item_Number = slot;
		shopPanel.SetActive (true);
		back.SetActive (false);
		Player.coins = PlayerPrefs.GetInt ("Coins", Player.coins);
		coinsText.text = Player.coins.ToString();
	}
	public void LockBike2(int slot) {
		item_Number = slot;
		shopPanel.SetActive (true);
		back.SetActive (false);
		Player.coins = PlayerPrefs.GetInt ("Coins", Player.coins);
		coinsText.text = Player.coins.ToString();
	}

	/// <summary>
	/// Maps a slot to its price: slot 2 costs 40, slot 3 costs 60 and slot 4 costs 100. Slot 0 or
	/// any other value buys nothing and only closes the panel.
	/// </summary>
	public void Buy() {
		if (background == 0) {
			if (item_Number == 2) {
				Shop(40);
			}
			if (item_Number == 3) {
				Shop(60);
			}
			if (item_Number == 4) {
				Shop(100);
			}
		}
		else {
			if (item_Number == 2) {
				Shop(40);
			}
			if (item_Number == 3) {
				Shop(60);
			}
			if (item_Number == 4) {
				Shop(100);
			}
		}
		shopPanel.SetActive (false);
	}

	/// <summary>
	/// Rereads coins; if they cover the price, it deducts and saves them before setting the item's
	/// unlock flag to 1 and hiding its lock overlay. Example: with 50 coins and price 60 the
	/// purchase fails and the message reads "You need 10 more coins."
	/// </summary>
	void Shop(int price) {
		Player.coins = PlayerPrefs.GetInt ("Coins", Player.coins);
		if (Player.coins >= price) {
			Player.coins -= price;
			PlayerPrefs.SetInt ("Coins", Player.coins);
			PlayerPrefs.Save ();
			if (background == 0) {
				if (item_Number == 2) {
					bg2Lock = 1;
					PlayerPrefs.SetInt ("bg2", bg2Lock);
					PlayerPrefs.Save ();
					OpenLock(lockBg2, bg2Image);
				}
				if (item_Number == 3) {
					bg3Lock = 1;
					PlayerPrefs.SetInt ("bg3", bg3Lock);
					PlayerPrefs.Save ();
					OpenLock(lockBg3, bg3Image);
				}
				if (item_Number == 4) {
					bg4Lock = 1;
					PlayerPrefs.SetInt ("bg4", bg4Lock);
					PlayerPrefs.Save ();
					OpenLock(lockBg4, bg4Image);
				}
			} else {
				if (item_Number == 2) {
					bike2Lock = 1;
					PlayerPrefs.SetInt ("bike2", bike2Lock);
					PlayerPrefs.Save ();
					OpenLock(lockBike2, bike2Image);
				}
				if (item_Number == 3) {
					bike3Lock = 1;
					PlayerPrefs.SetInt ("bike3", bike3Lock);
					PlayerPrefs.Save ();
					OpenLock(lockBike3, bike3Image);
				}
				if (item_Number == 4) {
					bike4Lock = 1;
					PlayerPrefs.SetInt ("bike4", bike4Lock);
					PlayerPrefs.Save ();
					OpenLock(lockBike4, bike4Image);
				}
			}
			back.SetActive (true);
		} else {
			shopPanel.SetActive(false);
			shopError.SetActive(true);
			Player.coins = PlayerPrefs.GetInt ("Coins", Player.coins);
			errorText.text = "You need " + (price-Player.coins).ToString() + " more coins.";
		}
		// Reset after both success and failure, so a later Buy without a new lock press does
		// nothing.
		item_Number = 0;
	}

	void OpenLock(GameObject lockButton, GameObject lockImage) {
		lockButton.SetActive (false);
		lockImage.SetActive (false);
	}

	public void Cancel() {
		shopPanel.SetActive (false);
		back.SetActive (true);
		item_Number = 0;
	}

	public void CancelShopError() {
		shopError.SetActive (false);
		back.SetActive (true);
	}

	/// <summary>
	/// Sets the global listener volume, then reloads the menu scene, whose Start resets the static
	/// choices.
	/// </summary>
	public void SoundOn() {
		AudioListener.volume = 1;
		Application.LoadLevel (0);
	}
	public void SoundOff() {
		AudioListener.volume = 0;
		Application.LoadLevel (0);
	}

	/// <summary>
	/// Steps back one screen. On the mode buttons (mode 0) it reloads the menu. With background 0
	/// it returns from background choice to the mode buttons. Otherwise it returns from bike choice
	/// to the background screen, with its lock overlays, and resets background to 0.
	/// </summary>
	public void Back() {
		if (mode == 0) {
			Application.LoadLevel(0);
		}
		if (background == 0) {
			normal.SetActive (true);
			classic.SetActive (true);
			lockBg2.SetActive (false);
			bg2Image.SetActive (false);
			lockBg3.SetActive (false);
			bg3Image.SetActive (false);
			lockBg4.SetActive (false);
			bg4Image.SetActive (false);
			bg1.SetActive (false);
			bg2.SetActive (false);
			bg3.SetActive (false);
			bg4.SetActive (false);
			mode = 0;
		} else {
			bg1.SetActive (true);
			bg2.SetActive (true);
			bg3.SetActive (true);
			bg4.SetActive (true);
			
			bg2Lock = PlayerPrefs.GetInt ("bg2", bg2Lock);
			if (bg2Lock != 1) {
				bg2Image.SetActive (true);
				lockBg2.SetActive (true);
			}
			bg3Lock = PlayerPrefs.GetInt ("bg3", bg3Lock);
			if (bg3Lock != 1) {
				bg3Image.SetActive (true);
				lockBg3.SetActive (true);
			}
			bg4Lock = PlayerPrefs.GetInt ("bg4", bg4Lock);
			if (bg4Lock != 1) {
				bg4Image.SetActive (true);
				lockBg4.SetActive (true);
			}
			
			lockBike2.SetActive (false);
			bike2Image.SetActive (false);
			lockBike3.SetActive (false);
			bike3Image.SetActive (false);
			lockBike4.SetActive (false);
			bike4Image.SetActive (false);
			bike1.SetActive (false);
			bike2.SetActive (false);
			bike3.SetActive (false);
			bike4.SetActive (false);
			background = 0;
		}
	}

	/// <summary>
	/// Does for bikes what ShowBackground does for backgrounds, and also hides the background
	/// buttons and their lock overlays.
	/// </summary>
	void Bikes() {
		GetComponent<AudioSource>().Play ();
		
		bike1.SetActive (true);
		bike2.SetActive (true);
		bike3.SetActive (true);
		bike4.SetActive (true);
		
		bike2Lock = PlayerPrefs.GetInt ("bike2", bike2Lock);
		if (bike2Lock != 1) {
			bike2Image.SetActive (true);
			lockBike2.SetActive (true);
		}
		bike3Lock = PlayerPrefs.GetInt ("bike3", bike3Lock);
		if (bike3Lock != 1) {
			bike3Image.SetActive (true);
			lockBike3.SetActive (true);
		}
		bike4Lock = PlayerPrefs.GetInt ("bike4", bike4Lock);
		if (bike4Lock != 1) {
			bike4Image.SetActive (true);
			lockBike4.SetActive (true);
		}

		lockBg2.SetActive (false);
		bg2Image.SetActive (false);
		lockBg3.SetActive (false);
		bg3Image.SetActive (false);
		lockBg4.SetActive (false);
		bg4Image.SetActive (false);
		bg1.SetActive (false);
		bg2.SetActive (false);
		bg3.SetActive (false);
		bg4.SetActive (false);
	}

	/// <summary>
	/// Marks the instructions as seen and carries on as Normal would once instruct is 1.
	/// </summary>
	public void CancelInstructions() {
		instructions.SetActive (false);
		instruct = 1;
		back.SetActive (true);
		mode = 1;
		ShowBackground ();
	}
	
	public void CancelInstructions2() {
		instructions2.SetActive (false);
		instruct2 = 1;
		back.SetActive (true);
		mode = 2;
		Application.LoadLevel (1);
	}

	/// <summary>
	/// Android only; any Java interop failure is swallowed by the empty catch. The second setType
	/// call replaces "text/plain" with "image/png".
	/// </summary>
	public void Share() {
		MoveRoad.highScore1 = PlayerPrefs.GetInt ("HighScore1", MoveRoad.highScore1);
		string subject = "I scored "+MoveRoad.highScore1.ToString()+" Try and beat my score https://play.google.com/store/apps/details?id=com.example.bike";
		string screenshotPath = Application.persistentDataPath + "/ScreenShot.png";
		// A relative file name puts the capture under persistentDataPath, which is the path the
		// intent below attaches through a file URI.
		ScreenCapture.CaptureScreenshot("ScreenShot.png");
		
		try 
		{
			string linkUrl = "https://play.google.com/store/apps/details?id=com.example.bike";
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			// Builds an ACTION_SEND intent that carries the screenshot stream and the score text,
			// then starts it from Unity's current activity.
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://"+screenshotPath);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), subject + "\n" + linkUrl);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
			intentObject.Call<AndroidJavaObject>("setType", "image/png");

			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
		}
		catch 
		{
			
		}
	}


	private const String FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
	private const String FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";

	public void Yes() {
		No ();
		ScreenCapture.CaptureScreenshot("ScreenShot.png");
		String link = "https://play.google.com";
		String name = "Bike Race";
		MoveRoad.highScore1 = PlayerPrefs.GetInt ("HighScore1", MoveRoad.highScore1);
		String caption = "I scored "+MoveRoad.highScore1.ToString()+" Try and beat my score.";
		String description = "Enjoy fun, free games! Challenge yourself or share with friends. Fun and easy-to-use game.";
		String picture = "http://imageshack.us/scaled/landing/843/gh4o.png";
		String redirectUri = "https://www.facebook.com";

		Application.OpenURL (FACEBOOK_URL +
		                     "?app_id=" + FACEBOOK_APP_ID +
		                     "&link=" + WWW.EscapeURL(link) +
		                     "&name=" + WWW.EscapeURL(name) +
		                     "&caption=" + WWW.EscapeURL(caption) +
		                     "&description=" + WWW.EscapeURL(description) +
		                     "&picture=" + WWW.EscapeURL(picture) +
		                     "&redirect_uri=" + WWW.EscapeURL(redirectUri));
	}

	public void No() {
		back.SetActive (true);
		facebookPanel.SetActive (false);
		// HighScore cleared Player.isInput on its first pass, so this call shows the board.
		HighScore ();
	}


	public void Rate() {
		// Opens the game's store page; More opens a store search instead.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.bike");
	}
	
	public void More() {
		Application.OpenURL ("https://play.google.com/store/search?q=com.example");
	}
}
