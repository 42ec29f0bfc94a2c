/*
 * Launches a spinning projectile once on start and leaves its flight to physics; touching the
 * player, ground or a wall swaps it for a blast effect.
 */
using UnityEngine;

public class ChipTrippleBullet : MonoBehaviour {

	public float moveSpeedX;

	public float moveSpeedY;
	private float rotationForce;
	private Rigidbody2D myRigidBody;

	public GameObject particlesBlast;


	void Start () {
		myRigidBody = GetComponent<Rigidbody2D> ();

		rotationForce = Random.Range (-360f, 360f);
		// Only the vertical speed is varied, so a moveSpeedY of 10 becomes something between 9 and
		// 11.
		moveSpeedY = moveSpeedY * Random.Range (0.9f, 1.1f);

		myRigidBody.velocity = new Vector3 (moveSpeedX, moveSpeedY, 0f);
		myRigidBody.angularVelocity = rotationForce;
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
