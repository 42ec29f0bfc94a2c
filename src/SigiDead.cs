/*
 * A death sprite that copies the player's facing, bursts backward while spinning, then flashes in
 * cycles of about 0.1 seconds.
 */
using UnityEngine;

public class SigiDead : MonoBehaviour {
	
	PlayerController thePlayer;
	SpriteRenderer mySprite;
	Rigidbody2D myRigidBody;
	// Use this for initialization

	public float burstForceX;
	public float burstForceY;
	public float rotationForce;

	float counter;
	float timeBetweenFlashes = 0.1f;

	void Start () {
		thePlayer = FindObjectOfType<PlayerController>();
		transform.localScale = thePlayer.transform.localScale;
		myRigidBody = GetComponent<Rigidbody2D>();
		// With the player facing right (scale x of 1) it flies left at burstForceX; facing left
		// reverses both the push and the spin.
		myRigidBody.velocity = new Vector3(burstForceX * -transform.localScale.x, burstForceY, 0);
		myRigidBody.angularVelocity = rotationForce * transform.localScale.x;
		mySprite = GetComponent<SpriteRenderer>();
		counter = timeBetweenFlashes;
	}
	
	// Update is called once per frame
	void Update () {
		// Above 0.05 the sprite is invisible and from 0.05 down to 0 it is white. After that it is
		// red for one frame while the counter restarts at 0.1.
		if(counter > 0.05f){
			mySprite.color = new Color(1f, 1f, 1f, 0f);
			counter -= Time.deltaTime;
		}
		else if(counter > 0 && counter <=0.05f){
			mySprite.color = new Color(1f, 1f, 1f, 1f);
			counter -= Time.deltaTime;
		}
		else{
			mySprite.color = new Color(1f, 0f, 0f, 1f);
			counter = timeBetweenFlashes;
		}
	}
}
