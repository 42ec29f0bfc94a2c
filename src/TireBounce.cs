/*
 * A tire that launches the player. When the StompBox enters while the player is falling, it plays
 * Bounce and, 0.1 s later, throws both the player and the tire upward. Jump presses made while the
 * StompBox stays inside raise the player's launch force for that bounce.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TireBounce : MonoBehaviour {

	private Rigidbody2D playerRigidBody;
	private AudioSource bounceSound;
	private Animator myAnim;
	private Rigidbody2D myRigidBody;

	public float sigiBounceForce;
	private float initialBounceForce;
	public float tireBounceForce;

	// Use this for initialization
	void Start () {
		playerRigidBody = FindObjectOfType<PlayerController>().GetComponent<Rigidbody2D>();
		myAnim = GetComponent<Animator>();
		myRigidBody = GetComponent<Rigidbody2D> (); 
		bounceSound = GetComponent<AudioSource>();
		initialBounceForce = sigiBounceForce;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "StompBox")
		{
			if(playerRigidBody.velocity.y <0)
			{
				myAnim.SetTrigger("Bounce");
				StartCoroutine (Bounce ());
			}
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if(other.tag== "StompBox")
		{
			if(Input.GetButtonDown("Jump"))
			{
				// Presses compound: a force of 10 becomes 12, then 14.4.
				sigiBounceForce = sigiBounceForce * 1.2f;
			}	
		}
	}

	IEnumerator Bounce()
	{
		yield return new WaitForSeconds (0.1f);
		// Adds a random spread to the launch: a force of 12 gives 10.8 to 13.2.
		playerRigidBody.velocity = new Vector3 (playerRigidBody.velocity.x, sigiBounceForce * Random.Range(0.9f, 1.1f), 0f);
		myRigidBody.velocity = new Vector3 (0f, tireBounceForce, 0f);
		bounceSound.Play();
		// Restores the Start value, so a boost of 12 drops back to 10.
		sigiBounceForce = initialBounceForce;
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		// Any collision plays the landing animation.
		myAnim.SetTrigger("Land");
	}
}
