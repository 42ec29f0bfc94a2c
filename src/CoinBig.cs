/*
 * On player contact, hides the big coin's sprite and spawns bigCoinValue ordinary coins at the
 * player's position, spread over frames, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinBig : MonoBehaviour {

	public int bigCoinValue;
	public GameObject coin;

	private PlayerController thePlayer;

	private SpriteRenderer theSpriteRenderer;

	// Use this for initialization
	void Start () {

		thePlayer = FindObjectOfType<PlayerController> ();

		theSpriteRenderer = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D (Collider2D other) {

		if (other.tag == "Player") {
			theSpriteRenderer.enabled = false;
			StartCoroutine (CreateCoin ());
		}
	}

	/// <summary>
	/// Each round yields three end-of-frame waits around one spawn. With bigCoinValue 0 the loop is
	/// skipped and the object is destroyed at once.
	/// </summary>
	public IEnumerator CreateCoin () {
		for (int i = 0; i < bigCoinValue; i++) {
			
			yield return new WaitForEndOfFrame ();

			if (thePlayer != null) {
				yield return new WaitForEndOfFrame ();
				Instantiate (coin, thePlayer.transform.position, transform.rotation);
				yield return new WaitForEndOfFrame ();
			} else {
				// Without a player no coin is spawned and the object is removed, which also ends
				// this coroutine.
				Destroy (gameObject);
			}
		}
		Destroy (gameObject);
	}
}
