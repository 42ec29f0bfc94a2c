/*
 * Throws an object out in the direction the player faces, with speed and spin scaled by one shared
 * random factor. After a collision, it blinks the sprite and then destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBurst : MonoBehaviour {

	private Rigidbody2D myRigidBody;
	private PlayerController thePlayer;

	public float burstForceX;
	public float burstForceY;
	public float rotationForce;

	private float randomNumber;

	private SpriteRenderer mySprite;

	// Use this for initialization
	void Start () {
		myRigidBody = GetComponent<Rigidbody2D> ();
		mySprite = GetComponent<SpriteRenderer> ();

		// Without a player, the inspector values are used unscaled.
		if (FindObjectOfType<PlayerController> () != null) {

			thePlayer = FindObjectOfType<PlayerController> ();

			// One factor scales all three values so the throw keeps its shape. A burstForceX of 5
			// with a factor of 0.8 becomes 4, then takes the sign of the player's x scale.
			randomNumber = Random.Range(0.7f, 1.1f);
			burstForceX = thePlayer.transform.localScale.x *  burstForceX * randomNumber;
			burstForceY = burstForceY * randomNumber;
			rotationForce = thePlayer.transform.localScale.x * rotationForce * randomNumber;

		}

		myRigidBody.velocity = new Vector3(burstForceX, burstForceY, 0f);

		myRigidBody.angularVelocity = -rotationForce;
	}


	/// <summary>
	/// Every collision starts another blink sequence, and the first one to finish destroys the
	/// object.
	/// </summary>
	void OnCollisionEnter2D (Collision2D other) {
		StartCoroutine (Destroy ());
	}

	/// <summary>
	/// Alpha runs 0.5, 1, 0, 1, 0, 1, 0, 1, 0 with shrinking gaps, about 1.14 s in all, before the
	/// object is removed.
	/// </summary>
	IEnumerator Destroy () {
		yield return new WaitForSeconds (0.5f);

		mySprite.color = new Color (1f, 1f, 1f, 0.5f);

		yield return new WaitForSeconds (0.1f);

		mySprite.color = new Color (1f, 1f, 1f, 1f);

		yield return new WaitForSeconds (0.2f);

		mySprite.color = new Color (1f, 1f, 1f, 0f);


		yield return new WaitForSeconds (0.05f);

		mySprite.color = new Color (1f, 1f, 1f, 1f);

		yield return new WaitForSeconds (0.1f);

		mySprite.color = new Color (1f, 1f, 1f, 0f);

		yield return new WaitForSeconds (0.05f);

		mySprite.color = new Color (1f, 1f, 1f, 1f);

		yield return new WaitForSeconds (0.05f);

		mySprite.color = new Color (1f, 1f, 1f, 0f);

		yield return new WaitForSeconds (0.02f);

		mySprite.color = new Color (1f, 1f, 1f, 1f);

		yield return new WaitForSeconds (0.05f);

		mySprite.color = new Color (1f, 1f, 1f, 0f);

		yield return new WaitForSeconds (0.02f);

		Destroy (gameObject);

	}
}
