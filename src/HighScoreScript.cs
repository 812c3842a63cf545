using UnityEngine;

/// <summary>
/// Carries a new high score from the game to the name entry: MoveRoad sets index to the row (0 to
/// 4) the score went to, SavePanel sets isHigh so the menu opens on the share prompt, and names
/// holds the five row names. In the name-entry scene it opens the name panel of row index.
/// </summary>
public class HighScoreScript : MonoBehaviour {

	public static string[] names = new string[5];
	public static bool isHigh;
	public static int index;

	public GameObject[] panels;

	void Start () {
		panels [index].SetActive (true);
	}
}
