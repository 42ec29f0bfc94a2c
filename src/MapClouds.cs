/*
 * Scrolls a cloud left at its own speed. Once it passes x = -16 it wraps back to 16 and its speed
 * is rescaled by a random factor between 0.8 and 1.2. A speed outside 0.2 to 0.9 is reset to 0.5;
 * for example, 0.8 × 1.2 = 0.96 becomes 0.5.
 */
using UnityEngine;

public class MapClouds : MonoBehaviour {
	public float speed;

	void Start() {
		speed = speed * Random.Range(0.8f, 1.2f);
	}

	void Update() {
		//Ausserhalb
		if (transform.position.x < -16) {
			transform.position = new Vector3 (16, transform.position.y, 0);
			speed = speed * Random.Range(0.8f, 1.2f);

			//Schutz
			if (speed > 0.9 || speed < 0.2) { speed = 0.5f; }
		} else { //Bewegung
			transform.position = new Vector3 (transform.position.x - (speed * Time.deltaTime), transform.position.y, 0);
		}
	}
}
