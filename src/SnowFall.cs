/*
 * Moves a snowflake down at the shared snow speed and destroys it below y -6.
 */
using UnityEngine;

public class SnowFall : MonoBehaviour {
	public static float speed;

	void Update () {
		transform.Translate (Vector3.down * speed * Time.deltaTime);
		if (transform.position.y < -6) {
			Destroy (gameObject);
		}
	}
}
