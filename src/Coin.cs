/*
 * Flies a coin the player has touched toward the on-screen coin display, and credits its value to
 * the LevelManager only when the coin arrives there.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	public int coinValue;

	private LevelManager theLevelManager;

	private Animator myAnimator;

	private GameObject CoinUI;

	private bool coinTaken;

	public float collectSpeed;

	void Start () {
		theLevelManager = FindObjectOfType<LevelManager> ();

		myAnimator = GetComponent<Animator> ();

		CoinUI = GameObject.Find ("CoinUI");
	
	}
	
	void Update () {

		if (coinTaken) {
			myAnimator.SetBool ("NoRotation", coinTaken);
			// MoveTowards never overshoots and returns the target itself on the last step, so the
			// equality check below is met on arrival.
			transform.position = Vector3.MoveTowards (transform.position, CoinUI.transform.position, collectSpeed * Time.deltaTime);
		}

		// This check also runs before pickup, but an untaken coin never moves toward the display.
		if (transform.position == CoinUI.transform.position) {
			theLevelManager.AddCoins (coinValue);
			Destroy (gameObject);
		}
	
	}

	void OnTriggerEnter2D (Collider2D other) {

		if (other.tag == "Player") {
			coinTaken = true;
			theLevelManager.coinSound.Play ();
		}
	}
}
