/*
 * Takes the player's name for a new high score from an input field, then saves the name and
 * reorders the five saved scores. Start sets up the field only when Player.isInput is set, and a
 * coroutine clears that flag after one second. When editing ends with valid text, save stores the
 * name under saveId, inserts MoveRoad.score into the ranking in PlayerPrefs, sets
 * HighScoreScript.isHigh and reloads scene 0, where the menu reads that flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SavePanel : MonoBehaviour {

	public string saveId;
	public Text saveBox;
	public int limit = 10;
	public bool editMode;
	public Text t;
	public Text t1;

	void Start() {
		if (Player.isInput) {
			InputField input = GetComponent<InputField> ();
			var submitEvent = new InputField.SubmitEvent ();
			submitEvent.AddListener (Save);
			// Replaces any existing onEndEdit listeners, so Save runs once when editing ends and
			// receives the final text.
			input.onEndEdit = submitEvent;
			input.characterLimit = limit;
			StartCoroutine (disableMouse (1));
		}
	}

	IEnumerator disableMouse(float time) {
		yield return new WaitForSeconds (time);
		Player.isInput = false;
	}

	public void Save(string text)
	{
		DisableEditMode ();

		// Empty text, or text longer than limit, only ends edit mode; nothing is saved and isInput
		// stays as it is.
		if (text.Length<=limit && string.IsNullOrEmpty(text) == false)
		{ 
			save (text);
			Player.isInput = false;
		}
	}

	void save(string playerName)
	{
		
				PlayerPrefs.SetString (saveId, playerName);
				PlayerPrefs.Save ();
				HighScoreScript.isHigh = true;
				Application.LoadLevel (0);
				
				// Reloads all five scores, keeping the current values for any missing key.
				MoveRoad.highScore2 = PlayerPrefs.GetInt ("HighScore2", MoveRoad.highScore2);
				MoveRoad.highScore1 = PlayerPrefs.GetInt ("HighScore1", MoveRoad.highScore1);
		MoveRoad.highScore3 = PlayerPrefs.GetInt ("HighScore3", MoveRoad.highScore3);
		MoveRoad.highScore4 = PlayerPrefs.GetInt ("HighScore4", MoveRoad.highScore4);
		MoveRoad.highScore5 = PlayerPrefs.GetInt ("HighScore5", MoveRoad.highScore5);
				
		// The new score first takes slot 5, and the branches below then shift lower slots down.
		// Example: 50,40,30,20,10 with score 35 fails against 50 and 40, beats 30, and becomes
		// 50,40,35,30,20.
		MoveRoad.highScore5 = MoveRoad.score;
		PlayerPrefs.SetInt ("HighScore5", MoveRoad.highScore5);
		// With saveId "Play2" the score goes into slot 1 without any comparison, and every other
		// slot moves down one.
		if (saveId == "Play2") {
			MoveRoad.highScore5 = MoveRoad.highScore4;
			MoveRoad.highScore4 = MoveRoad.highScore3;
			MoveRoad.highScore3 = MoveRoad.highScore2;
			MoveRoad.highScore2 = MoveRoad.highScore1;
			MoveRoad.highScore1 = MoveRoad.score;
			PlayerPrefs.SetInt("HighScore5", MoveRoad.highScore5);
			PlayerPrefs.SetInt("HighScore4", MoveRoad.highScore4);
			PlayerPrefs.SetInt("HighScore3", MoveRoad.highScore3);
			PlayerPrefs.SetInt("HighScore2", MoveRoad.highScore2);
			PlayerPrefs.SetInt("HighScore1", MoveRoad.highScore1);
		} else {
					// The comparisons are strict, so a score equal to a slot's score is placed
					// below it.
					if (MoveRoad.highScore1 < MoveRoad.score) {
							MoveRoad.highScore5 = MoveRoad.highScore4;
							MoveRoad.highScore4 = MoveRoad.highScore3;
							MoveRoad.highScore3 = MoveRoad.highScore2;
							MoveRoad.highScore2 = MoveRoad.highScore1;
							MoveRoad.highScore1 = MoveRoad.score;
							PlayerPrefs.SetInt ("HighScore5", MoveRoad.highScore5);
							PlayerPrefs.SetInt ("HighScore4", MoveRoad.highScore4);
							PlayerPrefs.SetInt ("HighScore3", MoveRoad.highScore3);
							PlayerPrefs.SetInt ("HighScore2", MoveRoad.highScore2);
							PlayerPrefs.SetInt ("HighScore1", MoveRoad.highScore1);
					} else if (MoveRoad.highScore2 < MoveRoad.score) {
							MoveRoad.highScore5 = MoveRoad.highScore4;
							MoveRoad.highScore4 = MoveRoad.highScore3;
							MoveRoad.highScore3 = MoveRoad.highScore2;
							MoveRoad.highScore2 = MoveRoad.score;
							PlayerPrefs.SetInt ("HighScore5", MoveRoad.highScore5);
							PlayerPrefs.SetInt ("HighScore4", MoveRoad.highScore4);
							PlayerPrefs.SetInt ("HighScore3", MoveRoad.highScore3);
							PlayerPrefs.SetInt ("HighScore2", MoveRoad.highScore2);
					} else if (MoveRoad.highScore3 < MoveRoad.score) {
							MoveRoad.highScore5 = MoveRoad.highScore4;
							MoveRoad.highScore4 = MoveRoad.highScore3;
							MoveRoad.highScore3 = MoveRoad.score;
							PlayerPrefs.SetInt ("HighScore5", MoveRoad.highScore5);
							PlayerPrefs.SetInt ("HighScore4", MoveRoad.highScore4);
							PlayerPrefs.SetInt ("HighScore3", MoveRoad.highScore3);
					} else if (MoveRoad.highScore4 < MoveRoad.score) {
							MoveRoad.highScore5 = MoveRoad.highScore4;
							MoveRoad.highScore4 = MoveRoad.score;
							PlayerPrefs.SetInt ("HighScore5", MoveRoad.highScore5);
							PlayerPrefs.SetInt ("HighScore4", MoveRoad.highScore4);
					}
		}
						saveBox.text = playerName;
						editMode = false;
				}

		void DisableEditMode()
		{
				editMode = false;
		}
}
