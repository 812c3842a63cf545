/*
 * Moves a coin down at the shared static speed and destroys it below y -6.
 */
using UnityEngine;

public class MoveCoin : MonoBehaviour {


	public static float speed;
	
	void Update() {
		
		transform.Translate (Vector3.down * speed * Time.deltaTime);
		
		if (transform.position.y < -6.0f) {
			Destroy(this.gameObject);
		}
	}
}
