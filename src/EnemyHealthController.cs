/*
 * Applies damage when a Bullet- or Rock-tagged trigger touches the enemy. Hits with a
 * BulletController subtract its damageToGive; other hits subtract 5 and have a one-in-ten chance
 * to drop a big coin above the enemy. At zero or less health it spawns death particles, shakes the
 * camera if a shaker is attached and destroys the enemy; otherwise it spawns hit particles. Each
 * hit tints the sprite red, and when a Rigidbody2D exists it knocks the enemy back at most once
 * per flash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealthController : MonoBehaviour {

	public int myHealth;

	private Rigidbody2D myRigidBody;
	public float knockBackForce;


	public GameObject deathParticles;
	public GameObject hitParticles;

	public GameObject bigCoin;

	private ShakeCameraController theCameraShaker;

	private SpriteRenderer theSpriteRenderer;

	public float flashLength;

	private float direction;

	private bool canKnockBack;

	// Use this for initialization
	void Start () {
		if (GetComponent<ShakeCameraController> () != null) {
			theCameraShaker = GetComponent<ShakeCameraController> ();
		}
		if (GetComponent<Rigidbody2D> () != null) {
			myRigidBody = GetComponent<Rigidbody2D> ();
		}


		theSpriteRenderer = GetComponent<SpriteRenderer> ();

		canKnockBack = true;
	}
	

	void Update () {
	
	}

	public void OnTriggerEnter2D (Collider2D other) {

		if (other.tag == "Bullet" || other.tag == "Rock") {

			// The hitting object's x scale sets the push direction that KnockBack uses.
			direction = other.transform.localScale.x;

			if (other.gameObject.GetComponent<BulletController> () != null) {
				myHealth -= other.gameObject.GetComponent<BulletController> ().damageToGive;
			} else {

				myHealth -= 5;

				// The integer Range excludes its upper bound, so it yields 0 to 9 and only 0
				// passes, a 10% chance.
				int spawnCoin = Random.Range (0, 10);

				if (spawnCoin < 1) {
					Instantiate (bigCoin, new Vector3 (transform.position.x, transform.position.y + 1f, 0f), transform.rotation);
				}
			}

			if (myHealth <= 0) {
				Instantiate (deathParticles, transform.position, transform.rotation);
				if (GetComponent<ShakeCameraController> () != null) {
					theCameraShaker.ShakeCamera ();
				}
				Destroy (gameObject);
			} else {
				Instantiate (hitParticles, other.transform.position, other.transform.rotation);
			}

			// ResetColor restores canKnockBack after flashLength, so rapid hits push only once per
			// flash.
			if (GetComponent<Rigidbody2D> () != null && canKnockBack == true) {
				KnockBack ();
				canKnockBack = false;
			}

			theSpriteRenderer.color = new Color (1f, 0f, 0f, 1f);
			StartCoroutine (ResetColor ());


		}

	}

	IEnumerator ResetColor () {
		yield return new WaitForSeconds (flashLength);
		theSpriteRenderer.color = new Color (1f, 1f, 1f, 1f);
		canKnockBack = true;
	}

	private void KnockBack () {

		// Pushes only while the enemy is not rising, with horizontal force six times the vertical.
		// A knockBackForce of 100 with direction -1 gives (-600, 100).
		if (myRigidBody.velocity.y <= 0f) {
			myRigidBody.AddForce (new Vector2 (knockBackForce * direction * 6f, knockBackForce));
		}
	}
}
