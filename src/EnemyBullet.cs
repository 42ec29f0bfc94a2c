/*
 * Sends a bullet toward the player at a randomized speed with a fixed random vertical drift, and
 * reapplies that velocity each frame. Contact with the player, ground or a wall swaps it for a
 * blast.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {

	private PlayerController thePlayer;
	public float moveSpeed;
	public float spray;

	private Rigidbody2D myRigidBody;

	public GameObject particlesBlast;

	void Start () {
		myRigidBody = GetComponent<Rigidbody2D> ();
		thePlayer = FindObjectOfType<PlayerController> ();
		// Negating makes the default path head left, so a moveSpeed of 10 becomes a value from -8
		// to -12.
		moveSpeed = -moveSpeed * Random.Range (0.8f, 1.2f);
		spray = Random.Range (-spray, spray);

		if (thePlayer != null) {
			if (thePlayer.transform.position.x - transform.position.x > 0) {
				moveSpeed = -moveSpeed;
				transform.localScale = new Vector3 (-1f, 1f, 1f);
			}
		}

	}
		
	
	
	void Update () {

		myRigidBody.velocity = new Vector3 (moveSpeed, spray, 0f);

	}

	void OnTriggerEnter2D (Collider2D other) {

		if (other.tag == "Player" || other.tag == "Ground" || other.tag == "Wall") {
			Instantiate (particlesBlast, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}

}
