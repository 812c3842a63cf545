/*
 * While Player.spawn1 holds, spawns a random car at a random Spawn1 point. After each car it
 * waits, then picks the next wait from the first four spawnWaits entries. The first wait is 3
 * seconds. Otherwise it polls each frame. MoveRoad's flag shortens each wait by 0.2 while it is
 * above 0.8; for example, 1.5 falls to 0.7 and stops.
 */
using UnityEngine;
using System.Collections;

public class SpawnScript : MonoBehaviour {
	public float spawnWait;
	public Vector3[] positions;
	public GameObject[] cars;

	public GameObject car1;
	public GameObject car1_1;
	public GameObject car1_2;

	private Vector3 position;
	public float[] spawnWaits;
	public int maxPositions;

	void Start () {
		spawnWait = 3;
		Invoke ("StartSpawn", 2);
	}

	IEnumerator Spawn() {
		yield return new WaitForSeconds (0);
		while (true) {
			if (Player.spawn1) {
				// Needs at least seven cars and four spawnWaits entries.
				int r = Random.Range (0, 7);
				position = positions [Random.Range (0, maxPositions)];
				Instantiate (cars[r], position, Quaternion.identity);
				yield return new WaitForSeconds (spawnWait);
				spawnWait = spawnWaits[Random.Range (0, 4)];
			}
			yield return new WaitForSeconds (0);
		}
	}

	private void StartSpawn () {
		StartCoroutine (Spawn ());
	}

	void Update () {
		if (MoveRoad.spawn1) {
			MoveRoad.spawn1 = false;
			for (int i = 0; i < 4; i++) {
				if (spawnWaits [i] > 0.8f) {
					spawnWaits [i] -= 0.2f;
				}
			}
		}
	}
}
