/*
 * In Start it snapshots the object's starting transform and Rigidbody2D velocity, plus its
 * ChangeDirection parent's moveSpeed when that component exists. ResetGameObject writes all of
 * these back.
 */
using UnityEngine;

public class ResetOnRespawn : MonoBehaviour {

	Vector3 startPosition;
	Vector3 startLocalScale;
	Vector3 startVelocity;
	float startDirection;
	Quaternion startRotation;
	private Rigidbody2D myRigidBody;
	private BoxCollider2D myBoxCollider;

	public bool isFallingPlatform;
	// Use this for initialization
	void Start () {
		startPosition = transform.position;
		startRotation = transform.rotation;
		startLocalScale = transform.localScale;
		if(GetComponent<Rigidbody2D>() != null){
			myRigidBody = GetComponent<Rigidbody2D>();
			startVelocity = myRigidBody.velocity;
		}

		if(isFallingPlatform){
			myBoxCollider = GetComponent<BoxCollider2D>();
		}

		if(GetComponent<ChangeDirection>() != null){
			startDirection = GetComponent<ChangeDirection>().myParent.moveSpeed;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ResetGameObject(){

		if(myRigidBody != null){
			myRigidBody.velocity = startVelocity;
		}

		if(GetComponent<ChangeDirection>() != null){
			GetComponent<ChangeDirection>().myParent.moveSpeed = startDirection;
		}

		if(isFallingPlatform){
			// A falling platform is put back to its resting setup: effector use on, kinematic body
			// and the OtherPlatforms layer. This step needs the Rigidbody2D cached in Start.
			myBoxCollider.usedByEffector = true;
			myRigidBody.isKinematic = true;
			gameObject.layer = LayerMask.NameToLayer("OtherPlatforms");
		}

		transform.position = startPosition;
		transform.rotation = startRotation;
		transform.localScale = startLocalScale;
	}



}
