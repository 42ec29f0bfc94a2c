/*
 * On player contact, plays a pickup sound and flies toward the lives text. It adds livesToGive
 * lives through the LevelManager only on arrival, then destroys itself.
 */
using UnityEngine;

public class ExtraLife : MonoBehaviour {

	public int livesToGive;

	private LevelManager theLevelManager;

	private AudioSource pickUpExtraLife;

	private GameObject livesText;

	private bool lifeTaken;

	public float collectSpeed;


	void Start () {
		theLevelManager = FindObjectOfType<LevelManager> ();
		livesText = GameObject.Find ("LivesText");

		pickUpExtraLife = GetComponent<AudioSource> ();
	}


	void Update () {

		if (lifeTaken) {
			transform.position = Vector3.MoveTowards (transform.position, livesText.transform.position, collectSpeed * Time.deltaTime);
		}

		// MoveTowards lands exactly on its target, so this equality holds on arrival and no lives
		// are added earlier.
		if (transform.position == livesText.transform.position) {
			theLevelManager.AddLives (livesToGive);
			Destroy (gameObject);
		}

	}

	void OnTriggerEnter2D (Collider2D other) {

		if (other.tag == "Player") {
			pickUpExtraLife.Play ();
			lifeTaken = true;
		}
	}

}
