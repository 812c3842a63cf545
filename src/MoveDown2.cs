/*
 * Scrolls down at a shared speed. An "enemy" that passes y -4.5 becomes "friend" and adds 8 score
 * once; the object is destroyed below y -8.
 */
using UnityEngine;

public class MoveDown2 : MonoBehaviour {

	public static float speed;
	
	void Update () {
		transform.Translate (Vector3.down * speed * Time.deltaTime);
		
		if (transform.position.y < -8.0f ) {
			Destroy (this.gameObject);
		}
		if (transform.position.y < -4.5 && gameObject.tag == "enemy") {
			gameObject.tag = "friend";
			MoveRoad.score +=8;
		}
	}
}
