/*
 * Holds a rock until the player comes within acitveDistance horizontally, then lets physics drop
 * it. While touching layer 8 it rolls left at speed, and impacts with that layer play a sound and
 * shake the camera at most once per 1.2 s. A KillPlane trigger removes it.
 */
using UnityEngine;

public class FallingRock : MonoBehaviour {

	private Rigidbody2D myRigidBody;

	public float speed;
	public float acitveDistance;
	private PlayerController thePlayer;

	private ShakeCameraController theCameraShaker;

	private AudioSource rockImpactSound;

	private float soundCounter;

	private float soundDelay = 1.2f;

	// Use this for initialization
	void Start () {
		myRigidBody = GetComponent<Rigidbody2D> ();
		thePlayer = FindObjectOfType<PlayerController> ();
		theCameraShaker = GetComponent<ShakeCameraController> ();
		rockImpactSound = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Mathf.Abs (transform.position.x - thePlayer.transform.position.x) < acitveDistance) {
			// The rock is never made kinematic again here, so once released it keeps falling even
			// if the player moves away.
			myRigidBody.isKinematic = false;
		}

		if (soundCounter >= 0) {
			soundCounter -= Time.deltaTime;
		}
	}

	void OnCollisionStay2D (Collision2D other) {

		if (other.gameObject.layer == 8) {
			myRigidBody.velocity = new Vector3(-speed, myRigidBody.velocity.y, 0f);
		}
	}

	void OnCollisionEnter2D (Collision2D other) {
		if (other.gameObject.layer == 8 && soundCounter <= 0) {
			rockImpactSound.Play ();
			theCameraShaker.ShakeCamera ();
			soundCounter = soundDelay;
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "KillPlane") {
			Destroy (gameObject);
		}
	}
}
