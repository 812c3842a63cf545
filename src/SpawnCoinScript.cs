/*
 * After a 5-second delay, spawns a coin every 4 seconds at a random one of the first maxPositions
 * points. Random.Range excludes its upper bound, so maxPositions must not exceed the length of
 * positions.
 */
using UnityEngine;
using System.Collections;

public class SpawnCoinScript : MonoBehaviour {
	private float spawnWait;
	public Vector3[] positions;
	public GameObject coin;
	private Vector3 position;
	public int maxPositions;

	void Start () {
		spawnWait = 4;
		Invoke ("StartSpawn", 5);
	}

	IEnumerator Spawn() {
		yield return new WaitForSeconds (0);
		while (true) {
			position = positions [Random.Range (0, maxPositions)];
			Instantiate (coin, position, Quaternion.identity);
			yield return new WaitForSeconds (spawnWait);
			yield return new WaitForSeconds (0);
		}
	}
	private void StartSpawn () {
		StartCoroutine (Spawn ());
	}
}
