/*
 * Starts a stone falling when the player comes within whenToFall horizontally, by setting its
 * gravity scale once and playing a start sound. Once its downward speed exceeds 5 it is armed. Its
 * next trigger contact then plays the crash sound, hides fallingStones, shakes the camera, spawns
 * stomp and crash particles, and destroys the stone.
 */
using UnityEngine;
using UnityEngine.UI;

public class FallingStoneController : MonoBehaviour {

	private Rigidbody2D myRigidBody;

	public float gravityScale;

	private bool scaleSet;

	private PlayerController thePlayer;

	private float distanceToPlayer;

	public float whenToFall;

	public GameObject crashParticles;
	public GameObject stompParticles;

	private bool canCrash;

	public GameObject fallingStones;

	private ShakeCameraController theCameraShaker;

	public AudioSource rockFalling;
	public AudioSource startSound;

	private bool soundSet;

	// Use this for initialization
	void Start () {
		thePlayer = FindObjectOfType<PlayerController> ();
		myRigidBody = GetComponent<Rigidbody2D> ();
		theCameraShaker = GetComponent<ShakeCameraController> ();
	}
	
	// Update is called once per frame
	void Update () {
		distanceToPlayer = Mathf.Abs (thePlayer.transform.position.x - transform.position.x);

		if (distanceToPlayer < whenToFall && scaleSet == false) {
			scaleSet = true;
			myRigidBody.gravityScale = gravityScale;

			if (soundSet != true) {
				soundSet = true;
				startSound.Play ();

			}
		}

		if (myRigidBody.velocity.y < -5) {
			canCrash = true;
		}
	}

	void OnTriggerEnter2D (Collider2D other) {

		if (other.tag == "Enemy") {
			// Retagging as Bullet lets EnemyHealthController, which checks that tag, count the
			// stone as a hit.
			transform.gameObject.tag = "Bullet";
		}

		if (canCrash) {
			Instantiate (stompParticles, transform.position, transform.rotation);
			rockFalling.Play ();
			fallingStones.SetActive (false);
			theCameraShaker.ShakeCamera ();
			Instantiate (crashParticles, transform.position, transform.rotation);
			Destroy (gameObject);

		}

	}


}
