/*
 * While Player.spawn2 holds, spawns a random car at a random point, waiting a random one of four
 * spawnWaits entries between cars. Otherwise it polls each frame. MoveRoad's flag cuts each wait
 * by 0.25 while it is above 0.5; for example, 1.5 steps through 1.25, 1.0 and 0.75 to 0.5 and
 * stops.
 */
using UnityEngine;
using System.Collections;

public class SpawnScript2 : MonoBehaviour {
	public float spawnWait;
	public Vector3[] positions;
	public GameObject car1;
	private Vector3 position;
	public float[] spawnWaits;
	public int maxPositions;

	public GameObject car2;
	public GameObject car2_1;
	public GameObject[] cars;
	public Vector3[] positions2;

	void Start () {
		spawnWait = 3;
		Invoke ("StartSpawn", 2);
	}

	IEnumerator Spawn() {
		yield return new WaitForSeconds (0);
		while (true) {
			if (Player.spawn2) {
				position = positions [Random.Range (0, maxPositions)];
				// Needs at least seven entries in cars.
				int r = Random.Range (0, 7);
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
		if (MoveRoad.spawn2) {
			MoveRoad.spawn2 = false;
			for (int i = 0; i < 4; i++) {
				if (spawnWaits [i] > 0.5f) {
					spawnWaits [i] -= 0.25f;
				}
			}
		}
	}
}
