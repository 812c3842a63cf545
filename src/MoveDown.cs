using UnityEngine;

public class MoveDown : MonoBehaviour {

	public static float speed;

	void Start() {
		// Takes its tag from MoveRoad.carTag at spawn, which decides the scoring direction below.
		gameObject.tag = MoveRoad.carTag;
	}

	void Update () {
				transform.Translate (Vector3.down * speed * Time.deltaTime);

				if (transform.position.y < -8.0f || transform.position.y > 8.0f) {
						Destroy (this.gameObject);
				}
		// Retagging to "friend" makes each object score only once: 4 points for "enemy" passing
		// below -4.5, or for "enemy1" passing above 4.5.
		if (transform.position.y < -4.5 && gameObject.tag == "enemy") {
			gameObject.tag = "friend";
			MoveRoad.score +=4;
		}
		if (transform.position.y > 4.5 && gameObject.tag == "enemy1") {
			gameObject.tag = "friend";
			MoveRoad.score +=4;
		}
		}
}
