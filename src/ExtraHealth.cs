/*
 * Gives the player healthToGive health on touch through the LevelManager, plays its health-up
 * sound and removes the pickup at once.
 */
using UnityEngine;

public class ExtraHealth : MonoBehaviour {

	public int healthToGive;

	private LevelManager theLevelManager;

	void Start () {
		theLevelManager = FindObjectOfType<LevelManager> ();
	}

	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other) {

		if (other.tag == "Player") {
			theLevelManager.AddHealth (healthToGive);
			theLevelManager.HealthUpSound ();
			Destroy (gameObject);
		}
	}
}
