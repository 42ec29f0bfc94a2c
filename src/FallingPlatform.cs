/*
 * Drops a platform that the player lands on. After fallDelay it becomes a dynamic body no longer
 * used by its effector, and a second later it joins the Destructibles layer. Below y -20 it is
 * frozen kinematic again on OtherPlatforms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingPlatform : MonoBehaviour {

	private Rigidbody2D myRigidBody;
	private BoxCollider2D myBoxCollider;
	private PlayerController thePlayer;

	public float fallDelay;

	public float collisionDistance;


	// Use this for initialization
	void Start () {
		myRigidBody = GetComponent<Rigidbody2D> ();
		myBoxCollider = GetComponent<BoxCollider2D> ();
		thePlayer = FindObjectOfType<PlayerController> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (transform.position.y < -20f) {
			myRigidBody.isKinematic = true;
			myBoxCollider.usedByEffector = true;
			gameObject.layer = LayerMask.NameToLayer ("OtherPlatforms");
		}

	}

	void OnCollisionEnter2D (Collision2D other) {
		if (other.gameObject.tag == "Player") {
			// A landing needs the player to be more than collisionDistance above the platform and
			// not rising, so side hits and upward jumps do not start a fall.
			if (other.transform.position.y > transform.position.y + collisionDistance) {
				if (thePlayer.myRigidBody.velocity.y <= 0f) {
					StartCoroutine (Fall ());
				}
			}
		}
	}

	IEnumerator Fall () {
		yield return new WaitForSeconds (fallDelay);
		myBoxCollider.usedByEffector = false;
		myRigidBody.isKinematic = false;

		yield return new WaitForSeconds (1f);

		gameObject.layer = LayerMask.NameToLayer ("Destructibles");

	}
}
