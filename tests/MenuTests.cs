/*
 * Checks the menu scene through the Run base. Each test saves what it needs in PlayerPrefs, starts
 * with Start or Ride, taps buttons by name, then asserts on what Find can see, label texts,
 * MainScript's statics, the loaded level and printed lines. Shown means the object is findable at
 * all, so hidden panels are checked by Find returning null. Most tests follow the path Play,
 * Normal, CancelInstructions, a background and a bike; the last one rides, crashes and files a
 * score instead, to reach the prompt after a named high score.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Run {

	/// <summary>
	/// Found again on each use rather than kept, since tests reload the menu.
	/// </summary>
	static MainScript Menu {
		get { return GameObject.Find ("Canvas").GetComponent<MainScript> (); }
	}

	[Fact]
	public void StartUpShowsSavedValuesAndPlacesTheBannerOnce () {
		PlayerPrefs.SetInt ("Coins", 25);
		// Rows 2 to 4 are saved as 0 and their names never set, so those name labels are expected
		// to read null.
		SaveHighScores (90, 0, 0, 0, 10);
		PlayerPrefs.SetString ("Name1", "Ann");
		PlayerPrefs.SetString ("Name5", "Eve");
		PlayerPrefs.SetInt ("bg2", 1);
		PlayerPrefs.Save ();
		Start ("tap Setting", "tap SoundOn");
		Assert.Equal ("25", Text ("coinImage"));
		Assert.Equal (new[] { "90", "0", "0", "0", "10" }, Menu.highScoreText.Select (t => t.text));
		Assert.Equal (new[] { "Ann", null, null, null, "Eve" }, Menu.names.Select (t => t.text));
		Assert.Equal (1, Count ("Scriptmanager(Clone)"));
		// Even after the sound tap reloads the menu, one Scriptmanager clone exists and the banner
		// line appears exactly once.
		Assert.Single (printed.ToString ().Split ('\n'), line => line == "[ads] banner shown");
		Play ("tap Play", "tap Normal", "tap CancelInstructions");
		Assert.False (Shown ("lockBg2"));
		Assert.True (Shown ("lockBg3"));
	}

	[Fact]
	public void PlayShowsTheModes () {
		Start ("tap Play");
		Assert.True (Shown ("normal") && Shown ("classic") && Shown ("back"));
		Assert.False (Shown ("play") || Shown ("highScore") || Shown ("setting"));
	}

	[Fact]
	public void NormalShowsInstructionsOnceThenBackgroundsThenBikesThenLoadsTheGame () {
		Start ("tap Play", "tap Normal");
		// Instructions appear only on the first Normal tap; after Back and Normal the background
		// row shows directly.
		Assert.True (Shown ("instructions"));
		Assert.False (Shown ("bg1"));
		Play ("tap CancelInstructions");
		Assert.True (Shown ("bg1") && Shown ("lockBg2") && Shown ("lockBg4"));
		Play ("tap Back", "tap Normal");
		Assert.False (Shown ("instructions"));
		Assert.True (Shown ("bg1"));
		Play ("tap Bg1");
		Assert.True (Shown ("bike1") && Shown ("lockBike3"));
		Assert.False (Shown ("bg1"));
		Play ("tap Bike1");
		Assert.True (Menu.audio.isPlaying);
		Play ("wait 0.1");
		// The load is delayed: still level 0 at 0.1 s after Bike1, level 1 by 0.25 s.
		Assert.Equal (0, Application.loadedLevel);
		Play ("wait 0.15");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1, MainScript.bike);
		Assert.Equal (1, MainScript.background);
	}

	[Fact]
	public void ClassicShowsInstructionsOnceThenLoadsTheGame () {
		Start ("tap Play", "tap Classic");
		Assert.True (Shown ("instructions2"));
		Assert.Equal (0, Application.loadedLevel);
		Play ("tap CancelInstructions2");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (2, MainScript.mode);
	}

	[Fact]
	public void BuyingPaysSavesTheUnlockAndOpensTheLock () {
		PlayerPrefs.SetInt ("Coins", 150);
		// Tapping a locked background opens the shop, whose label shows the balance.
		Start ("tap Play", "tap Normal", "tap CancelInstructions", "tap Bg3");
		Assert.True (Shown ("shopPanel"));
		Assert.Equal ("150", Text ("shopPanel"));
		Play ("tap Buy");
		// Buying bg3 costs 60, 150 to 90, and saves bg3 as 1.
		Assert.Equal (90, PlayerPrefs.GetInt ("Coins", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("bg3", 0));
		Assert.False (Shown ("lockBg3") || Shown ("bg3Image") || Shown ("shopPanel"));
		Play ("tap Bg3", "tap LockBike2 4", "tap Cancel");
		Assert.False (Shown ("shopPanel"));
		Assert.Equal (3, MainScript.background);
		Play ("tap Bike2", "tap Buy");
		// Bike2 costs 40 here, 90 to 50; bike3 stays locked.
		Assert.Equal (50, PlayerPrefs.GetInt ("Coins", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("bike2", 0));
		Assert.False (Shown ("lockBike2"));
		Assert.True (Shown ("lockBike3") && Shown ("back"));
	}

	[Fact]
	public void ShopWithTooFewCoinsSaysHowManyMoreAndKeepsTheLock () {
		PlayerPrefs.SetInt ("Coins", 45);
		PlayerPrefs.SetInt ("bg4", 2);
		Start ("tap Play", "tap Normal", "tap CancelInstructions", "tap Bg4", "tap Buy");
		Assert.True (Shown ("shopError"));
		// 45 coins against a price of 45 + 55 = 100; the prior bg4 value of 2 is left as it was.
		Assert.Equal ("You need 55 more coins.", Text ("shopError"));
		Assert.Equal (45, PlayerPrefs.GetInt ("Coins", 0));
		Assert.Equal (2, PlayerPrefs.GetInt ("bg4", 0));
		Play ("tap CancelShopError");
		Assert.False (Shown ("shopError"));
		Assert.True (Shown ("lockBg4") && Shown ("back"));
	}

	[Fact]
	public void HighScoresShowFiveScoresNamesAboveZeroAndShare () {
		SaveHighScores (50, 40);
		Start ("tap HighScore");
		Assert.True (Enumerable.Range (1, 5).All (row => Shown ("score" + row)));
		Assert.Equal ("40", Text ("score2"));
		// With only two scores saved, names show just for rows 1 and 2.
		Assert.True (Shown ("name1") && Shown ("name2") && Shown ("share"));
		Assert.False (Shown ("name3") || Shown ("play"));
	}

	[Fact]
	public void SoundSetsTheVolumeAndReloadsTheMenu () {
		// SoundOff sets the volume to 0 and reloads the menu, which brings the top Play button
		// back.
		Start ("tap Setting", "tap SoundOff");
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Shown ("play"));
		Assert.False (Shown ("soundOn"));
		Play ("tap Setting", "tap SoundOn");
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void BackStepsUpAndEscapeQuitsOnlyAtTheTop () {
		Start ("tap Play", "tap Normal", "tap CancelInstructions", "tap Bg1", "tap Back");
		Assert.True (Shown ("bg1"));
		Assert.False (Shown ("bike1"));
		Play ("tap Back");
		Assert.True (Shown ("normal"));
		Assert.False (Shown ("bg1"));
		// Escape on the mode screen does nothing; only on the top screen does it set Engine.quit.
		Play ("escape");
		Assert.False (Engine.quit);
		Play ("tap Back");
		Assert.True (Shown ("play"));
		Play ("escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void ShareTakesAScreenshotAndSendsTheBestScore () {
		SaveHighScores (70);
		Start ("tap HighScore", "tap Share");
		Assert.Contains ("[renderer] screenshot ScreenShot.png", printed.ToString ());
		// The best score, 70, goes into the text of the Android share intent.
		Assert.Contains ("putExtra(android.content.Intent.EXTRA_TEXT, I scored 70 Try and beat my score", printed.ToString ());
		Assert.Contains ("startActivity(android.content.Intent)", printed.ToString ());
	}

	[Fact]
	public void RateAndMoreOpenTheStore () {
		Start ("tap Rate", "tap More");
		// The trailing newline makes each check match a whole printed address, not a prefix.
		Assert.Contains ("[browser] https://play.google.com/store/apps/details?id=com.example.bike\n", printed.ToString ());
		Assert.Contains ("[browser] https://play.google.com/store/search?q=com.example\n", printed.ToString ());
	}

	[Fact]
	public void YesOnThePromptAfterANamedHighScoreOpensTheFeedDialogAndTheScores () {
		Ride ();
		// With no saved scores, 20 files into row 1, so the typed name must appear in name1.
		CrashAndFile (20);
		Play ("type Bob");
		Assert.True (Shown ("facebookPanel"));
		Play ("tap Yes");
		Assert.Contains ("[browser] http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=https%3a%2f%2fplay.google.com&name=Bike+Race&caption=I+scored+20+Try+and+beat+my+score.&description=", printed.ToString ());
		Assert.False (Shown ("facebookPanel"));
		Assert.True (Shown ("scoreImage") && Shown ("name1"));
		Assert.Equal ("Bob", Text ("name1"));
	}
}
