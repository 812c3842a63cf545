/*
 * Runs only when MainScript.background is 2. It then spawns a snowflake every 0.1 seconds at a
 * random x between -2.6 and 2.6 and height 6, while the road moves. It polls each frame while the
 * road is stopped.
 */
using UnityEngine;
using System.Collections;

public class SpawnSnowScript : MonoBehaviour {
	private float spawnWait;
	public GameObject snow;

	void Start () {
		if (MainScript.background == 2) {
			spawnWait = 0.1f;
			StartCoroutine ("Spawn");
		}
	}

	IEnumerator Spawn() {
		yield return new WaitForSeconds (0);
		while (true) {
			if (MoveRoad.speed > 0) {
				Vector3 position = new Vector3 (Random.Range (-2.6f, 2.6f), 6, 0);
				Instantiate (snow, position, Quaternion.identity);
				yield return new WaitForSeconds (spawnWait);
			}
			yield return new WaitForSeconds (0);
		}
	}
}
