/*
 * Throws a boss fragment at start with a random sideways speed and a fixed spin. Once it hits the
 * ground, it flickers the sprite's alpha for about a second and then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossBurst : MonoBehaviour {

	private Rigidbody2D myRigidBody;
	public GameObject bossExplosion;
	public float burstForceX;
	public float burstForceY;
	public float rotationForce;
	private float randomNumber;
	public GameObject burstParticle;

	private SpriteRenderer mySprite;


	// Use this for initialization
	void Start () {
		myRigidBody = GetComponent<Rigidbody2D>();
		mySprite = GetComponent<SpriteRenderer>();
		// One random value feeds both axes. With burstForceX 3 and burstForceY 8, a roll of -2
		// gives a velocity of (-2, 6) and a roll of 2 gives (2, 10).
		randomNumber = Random.Range(-burstForceX, burstForceX);
		myRigidBody.velocity = new Vector3(randomNumber, burstForceY + randomNumber, 0f);
		myRigidBody.angularVelocity = -rotationForce;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "Ground")
		{
			StartCoroutine(Destroy());
		}
	}

	/// <summary>
	/// The waits add up to 1.14 seconds before the object is destroyed. Touching the ground again
	/// during that time starts another copy of this coroutine.
	/// </summary>
	IEnumerator Destroy()
	{
		yield return new WaitForSeconds(.5f);
		mySprite.color = new Color(1f, 1f, 1f, .5f);
		yield return new WaitForSeconds(.1f);
		mySprite.color = new Color(1f, 1f, 1f, 1f);
		yield return new WaitForSeconds(.2f);
		mySprite.color = new Color(1f, 1f, 1f, 0f);
		yield return new WaitForSeconds(.05f);
		mySprite.color = new Color(1f, 1f, 1f, 1f);
		yield return new WaitForSeconds(.1f);
		mySprite.color = new Color(1f, 1f, 1f, 0f);
		yield return new WaitForSeconds(.05f);
		mySprite.color = new Color(1f, 1f, 1f, 1f);
		yield return new WaitForSeconds(.05f);
		mySprite.color = new Color(1f, 1f, 1f, 0f);
		yield return new WaitForSeconds(.02f);
		mySprite.color = new Color(1f, 1f, 1f, 1f);
		yield return new WaitForSeconds(.05f);
		mySprite.color = new Color(1f, 1f, 1f, 0f);
		yield return new WaitForSeconds(.02f);
		Destroy(gameObject);
	}
}
