/*
 * Drives whole game runs through the Run base. Each test starts from reset statics and a fresh
 * save folder, reaches the game scene with Ride, then feeds Host lines such as wait, tilt, tap,
 * hit and type. It checks the movers' static speeds, the score, objects found by name, PlayerPrefs
 * and the text captured in printed. Saved values a test relies on are written before Ride, because
 * Ride is what starts the game. CrashAndFile sets the score directly after the crash, so the
 * high-score tests choose the exact number that is filed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Run {

	/// <summary>
	/// Find returns null for a missing object, which Shown relies on, so here a wrong name throws a
	/// NullReferenceException instead of returning a default.
	/// </summary>
	static T Script<T> (string name) where T : Component {
		return GameObject.Find (name).GetComponent<T> ();
	}

	static GameObject Bike {
		get { return GameObject.Find ("Player"); }
	}

	[Fact]
	public void RoadScrollsAndMovesItsTilesToTheTopInTurn () {
		Ride ();
		Play ("wait 1");
		Assert.InRange (GameObject.Find ("Road").transform.position.y, -5.2f, -4.8f);
		Play ("wait 1.2");
		// The third argument makes xUnit compare after rounding to three decimals; the two tiles
		// are expected 20.04 apart.
		Assert.Equal (30.06f, GameObject.Find ("track1").transform.localPosition.y, 3);
		Assert.Equal (10.02f, GameObject.Find ("track2").transform.localPosition.y, 3);
		Play ("wait 1.5");
		Assert.Equal (MoveRoad.score.ToString (), Text ("score"));
		// Count sees only active clones, and with no bg2 save this ride has none.
		Assert.Equal (0, Count ("Snow(Clone)"));
	}

	[Fact]
	public void EveryThirtySecondsThePaceRisesOneStep () {
		Ride ();
		Play ("wait 29.8");
		Assert.Equal (5, MoveRoad.speed);
		// At 29.8 s the road is still at 5; by 30.2 s every mover and both spawners' waits have
		// changed, the road going from 5 to 6.
		Play ("wait 0.4");
		Assert.Equal (new float[] { 6, 6, 4, 7, 8 }, new[] { MoveRoad.speed, MoveCoin.speed, MoveDown.speed, MoveDown2.speed, SnowFall.speed });
		Assert.Equal (new[] { 1.8f, 2.3f, 2.8f, 3.3f }, Script<SpawnScript> ("Spawn1").spawnWaits);
		Assert.Equal (new[] { 1.75f, 2.25f, 2.75f, 3.25f }, Script<SpawnScript2> ("Spawn2").spawnWaits);
		Assert.Equal (0.045f, Player.animWait, 4);
	}

	[Fact]
	public void TiltSteersInsideTheRoadAndPicksTheLean () {
		Ride ();
		Play ("tilt 0.8", "wait 1");
		// The right tilt of 0.8 after one second and the left tilt of -0.3 after two seconds end
		// at the same 1.94 from the centre.
		Assert.Equal (1.94f, Bike.transform.position.x);
		// The lean follows sign and size: 0.8 gives -16, -0.3 gives 8, -0.5 gives 16 and 0 gives
		// 0.
		Assert.Equal (-16, Bike.transform.eulerAngles.z);
		Play ("tilt -0.3", "wait 2");
		Assert.Equal (-1.94f, Bike.transform.position.x);
		Assert.Equal (8, Bike.transform.eulerAngles.z);
		Play ("tilt -0.5", "wait 1");
		Assert.Equal (16, Bike.transform.eulerAngles.z);
		Play ("tilt 0", "wait 1");
		Assert.Equal (0, Bike.transform.eulerAngles.z);
	}

	[Fact]
	public void EachPassingCarScoresOnce () {
		Ride ();
		Play ("wait 4");
		Assert.Equal (8, MoveRoad.score);
		// Single also throws unless exactly one MoveDown2 car exists.
		Assert.Equal ("friend", Engine.objects.Single (o => o.GetComponent<MoveDown2> () != null).tag);
		Play ("wait 2");
		Assert.Equal (12, MoveRoad.score);
		Assert.Equal ("friend", Engine.objects.First (o => o.GetComponent<MoveDown> () != null).tag);
		Play ("wait 0.5");
		// Another half second leaves 12: cars already retagged friend are not scored again.
		Assert.Equal (12, MoveRoad.score);
	}

	[Fact]
	public void CoinsComeFromFiveSecondsAndAPickupScoresAndSavesTwo () {
		Ride ();
		Play ("wait 4.8");
		Assert.Equal (0, Count ("Coin(Clone)"));
		Play ("wait 0.3");
		Assert.Equal (1, Count ("Coin(Clone)"));
		int score = MoveRoad.score;
		// The pickup adds 10 to the score, stores 2 coins from an empty save, updates the label
		// and removes the coin; a new one follows within 4 s.
		Play ("hit coin");
		Assert.Equal (score + 10, MoveRoad.score);
		Assert.Equal (2, PlayerPrefs.GetInt ("Coins", 0));
		Assert.Equal ("2", Text ("coins"));
		Assert.Equal (0, Count ("Coin(Clone)"));
		Play ("wait 4");
		Assert.Equal (1, Count ("Coin(Clone)"));
	}

	[Fact]
	public void SnowFallsOnBackgroundTwoWhileTheRoadMoves () {
		// Saved before Ride so the menu finds Bg2 unlocked when the game starts.
		PlayerPrefs.SetInt ("bg2", 1);
		Ride ("Bg2");
		Play ("wait 1");
		Assert.True (Count ("Snow(Clone)") > 5);
		Play ("tap Breake1", "wait 2");
		Assert.Equal (0, MoveRoad.speed);
		Play ("wait 2");
		Assert.Equal (0, Count ("Snow(Clone)"));
	}

	[Fact]
	public void BoostStopsAtEightStepsAndReleaseRampsBack () {
		Ride ();
		Play ("tap ChangeSpeed1", "wait 3");
		// The boost holds at 13, 8 above the launch 5, and a further second does not raise it.
		Assert.Equal (13, MoveRoad.speed);
		Assert.True (Script<MoveRoad> ("Road").audio1.loop);
		Play ("wait 1");
		Assert.Equal (13, MoveRoad.speed);
		Play ("tap SetBack");
		// SetBack resets Spawn1's waits at once to values 0.2 above those the 30-second step
		// produces, and three seconds later the speeds match that step.
		Assert.Equal (new[] { 2, 2.5f, 3, 3.5f }, Script<SpawnScript> ("Spawn1").spawnWaits);
		Play ("wait 3");
		Assert.Equal (new float[] { 6, 6, 4, 7 }, new[] { MoveRoad.speed, MoveCoin.speed, MoveDown.speed, MoveDown2.speed });
	}

	[Fact]
	public void BrakeToAStopSendsCarsFromBelowHaltsSteeringAndPaceUntilRelease () {
		Ride ();
		Play ("tap Breake1", "wait 2.5");
		// A stop switches carTag to enemy1 and moves every Spawn1 position to y -6, so the next
		// MoveDown car comes from below -4.5.
		Assert.Equal (0, MoveRoad.speed);
		Assert.Equal ("enemy1", MoveRoad.carTag);
		Assert.All (Script<SpawnScript> ("Spawn1").positions, position => Assert.Equal (-6, position.y));
		GameObject car = Engine.objects.First (o => o.GetComponent<MoveDown> () != null);
		Assert.Equal ("enemy1", car.tag);
		Assert.True (car.transform.position.y < -4.5f);
		Play ("tilt 0.8", "wait 5.5");
		Assert.Equal (0, Bike.transform.position.x);
		Assert.Equal ("friend", car.tag);
		Assert.Equal (4, MoveRoad.score % 8);
		// 2.5 + 5.5 + 24 = 32 s of ride pass a 30-second mark, yet the speed stays 0.
		Play ("wait 24");
		Assert.Equal (0, MoveRoad.speed);
		Play ("tap SetBack");
		Assert.Equal ("enemy", MoveRoad.carTag);
		Assert.All (Script<SpawnScript> ("Spawn1").positions, position => Assert.Equal (6, position.y));
		Play ("wait 2");
		Assert.Equal (5, MoveRoad.speed);
		Assert.True (Player.isMove);
		Play ("wait 29");
		// At 63 s of ride time the road is 6, one step above 5, not two.
		Assert.Equal (6, MoveRoad.speed);
	}

	[Fact]
	public void CrashStopsEverythingAndEverySecondCrashShowsTheInterstitial () {
		// Scores of 1000 keep the crash out of the list, so game over returns to the menu, where
		// the replay begins.
		SaveHighScores (1000, 1000, 1000, 1000, 1000);
		Ride ();
		Play ("wait 2.2", "hit enemy");
		Assert.Equal (new float[] { 0, 0, 0 }, new[] { MoveRoad.speed, MoveDown.speed, MoveDown2.speed });
		Assert.False (Player.isMove);
		Assert.True (Bike.GetComponent<AudioSource> ().isPlaying);
		Assert.True (Shown ("gameOverPanel"));
		Assert.False (Shown ("pause"));
		Assert.Contains ("[device] vibrate", printed.ToString ());
		Assert.DoesNotContain ("[ads] interstitial shown", printed.ToString ());
		// printed keeps both crashes, so the interstitial line can only come from the second.
		Play ("tap GameOver", "wait 1.1", "tap Play", "tap Normal", "tap Bg1", "tap Bike1", "wait 0.2", "wait 2.2", "hit enemy");
		Assert.Contains ("[ads] interstitial shown", printed.ToString ());
	}

	[Fact]
	public void GameOverFilesANewHighScoreAboveATieAndLeadsToTheNameEntry () {
		SaveHighScores (50, 40, 30, 20, 10);
		Ride ();
		CrashAndFile (30);
		// 30 ties the third score: the list becomes 50, 40, 30, 30, 20, the old 10 drops out, and
		// level 2 opens for the name.
		Assert.Equal (new[] { 50, 40, 30, 30, 20 }, HighScores ());
		Assert.Equal (2, HighScoreScript.index);
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void GameOverWithAScoreEqualToTheFifthStoresNothingAndLeadsToTheMenu () {
		SaveHighScores (50, 40, 30, 20, 10);
		Ride ();
		CrashAndFile (10);
		Assert.Equal (new[] { 50, 40, 30, 20, 10 }, HighScores ());
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void NameEntryTakesOneToTenCharactersForTheRowOfTheNewScore () {
		// Rows 3 to 5 read 0, so 45 lands between 50 and 40 and its name key is Name2.
		SaveHighScores (50, 40);
		Ride ();
		CrashAndFile (45);
		Assert.True (Shown ("namePanel2"));
		Assert.True (Player.isInput);
		// Both an empty text and an eleven-character one are refused: the panel stays and Name2 is
		// not written.
		Play ("type ", "type Elevenchars");
		Assert.True (Shown ("namePanel2"));
		Assert.Equal ("", PlayerPrefs.GetString ("Name2", ""));
		Play ("wait 1");
		Assert.False (Player.isInput);
		Play ("type Alice");
		Assert.Equal ("Alice", PlayerPrefs.GetString ("Name2", ""));
		Assert.Equal (0, Application.loadedLevel);
		Assert.True (Shown ("facebookPanel"));
	}
}
