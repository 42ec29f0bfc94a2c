/*
 * Hurts the player by damageToGive, through the scene's LevelManager, when a collider tagged
 * Player enters this trigger.
 */
using UnityEngine;

public class HurtPlayer : MonoBehaviour {

	public int damageToGive;

	private LevelManager theLevelManager;

	void Start () {
		theLevelManager = FindObjectOfType<LevelManager> ();
	}

	void OnTriggerEnter2D (Collider2D other) {

		if (other.tag == "Player") {
			theLevelManager.HurtPlayer (damageToGive);
		}
	}
}
