/*
 * Launches a projectile up and to the left, with speed taken from a ChimneyController's
 * bulletForce varied by ten percent. Hitting the player, ground or a wall bursts it into
 * particles.
 */
using UnityEngine;

public class FireCoachBullet : MonoBehaviour {

	private float moveSpeed;
	private float bulletForce;


	private Rigidbody2D myRigidBody;
	
	public GameObject particlesBlast;

	void Start () {
		myRigidBody = GetComponent<Rigidbody2D> ();
		bulletForce = FindObjectOfType<ChimneyController> ().bulletForce;
		moveSpeed = bulletForce * Random.Range (0.9f, 1.1f);


		// Vertical speed is twice the horizontal speed, so a bulletForce of 5 with a factor of 1
		// gives (-5, 10).
		myRigidBody.velocity = new Vector3 (-moveSpeed, moveSpeed * 2f, 0f);

	}



	void Update () {

	}

	void OnTriggerEnter2D (Collider2D other) {

		if (other.tag == "Player" || other.tag == "Ground" || other.tag == "Wall") {
			Instantiate (particlesBlast, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}

}
