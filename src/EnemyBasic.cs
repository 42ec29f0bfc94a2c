/*
 * Patrols an enemy between two points by setting its horizontal velocity every frame while keeping
 * the vertical velocity from physics. It flips the sprite to face the direction of travel.
 */
using UnityEngine;

public class EnemyBasic : MonoBehaviour {

	private Rigidbody2D myRigidBody;
	public Transform leftPoint;
	public Transform rightPoint;
	public float moveSpeed;

	public bool movingRight;

	void Start () {
		myRigidBody = GetComponent<Rigidbody2D> ();
	}


	void Update () {
	
		if (movingRight) {
			// Direction flips only after a point has been passed, so the enemy overshoots each end
			// slightly.
			if (transform.position.x > rightPoint.position.x) {
				movingRight = false;
			}
		}

		if (!movingRight) {
			if (transform.position.x < leftPoint.position.x) {
				movingRight = true;
			}
		}

		if (movingRight) {
			myRigidBody.velocity = new Vector3 (moveSpeed, myRigidBody.velocity.y, 0f);
				
		} else {

			myRigidBody.velocity = new Vector3 (-moveSpeed, myRigidBody.velocity.y, 0f);
		}

		if (myRigidBody.velocity.x > 0) {
			transform.localScale = new Vector3 (1f, 1f, 1f);
		} else if (myRigidBody.velocity.x < 0) {
			transform.localScale = new Vector3 (-1f, 1f, 1f);
		}
	
	}
}
