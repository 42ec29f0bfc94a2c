/*
 * A flying enemy that patrols between leftPoint and rightPoint, rerolling its speed at each turn.
 * It jumps whenever it drops below half a unit above where the player was last sampled. It laughs
 * when near the player and, when facing the player within distanceToShoot, fires a burst of shots
 * followed by a cooldown. Once witchToMoveRigidBody is gone, the body parts appear once with a
 * blast and either a coin or a scream.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WitchController : MonoBehaviour {

	public GameObject witchToMove;
	public Transform leftPoint;
	public Transform rightPoint;
	public float moveSpeed;
	private float moveVelocity;
	public Rigidbody2D witchToMoveRigidBody;
	public bool movingRight;
	public bool isAlive;

	public GameObject[] bodyParts;
	public GameObject partsHolder;
	public GameObject particleBlast;
	public GameObject coin;
	private AudioSource witchScream;
	private float witchScreamPitch;
	private PlayerController thePlayer;
	/// <summary>
	/// The player's y plus 0.5, resampled at Start, on each turn and after each jump.
	/// </summary>
	private float minimumheight;
	public float jumpForce;
	private float distanceToPlayer;

	public AudioSource witchLaughSound;
	private bool canLaugh;
	public float distanceToLaugh;
														
	/// <summary>
	/// Cleared when a burst starts and set again only by ResetFire.
	/// </summary>
	private bool canShoot;
	public float distanceToShoot;
	public int numberOfShots;
	/// <summary>
	/// The burst size from the Inspector, restored after each cooldown.
	/// </summary>
	private int initialNumberOfShots;
	public Transform shootSource;
	public GameObject witchBullet;
	public Animator witchAnim;
	public GameObject shootParticle;

	// Use this for initialization
	void Start () {
		isAlive = true;
		// Speed is rolled as moveSpeed times 0.8 to 1.2, so 5 gives 4 to 6. moveSpeed itself is
		// left unchanged, so every reroll uses the same base.
		moveVelocity = moveSpeed * Random.Range (0.8f, 1.2f);
		if(GetComponent<AudioSource>() != null)
		{
			witchScream = GetComponent<AudioSource>();
			witchScreamPitch = Random.Range (1.5f, 1.7f);
		}
		thePlayer = FindObjectOfType<PlayerController>();
		if(thePlayer != null)
		{
			minimumheight = thePlayer.transform.position.y + 0.5f;
		}
		initialNumberOfShots = numberOfShots;
		canLaugh = true;
		canShoot = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(witchToMoveRigidBody != null)
		{
			if(movingRight == true)
			{
				if(witchToMove.transform.position.x > rightPoint.position.x)
				{
					movingRight = false;
					moveVelocity = moveSpeed * Random.Range (0.8f, 1.2f);
					if(thePlayer != null)
					{
						minimumheight = thePlayer.transform.position.y + 0.5f;
					}
				}
			}
			if(movingRight == false)
			{
				if(witchToMove.transform.position.x < leftPoint.position.x)
				{
					movingRight = true;
					moveVelocity = moveSpeed * Random.Range (0.8f, 1.2f);
					if(thePlayer != null)
					{
						minimumheight = thePlayer.transform.position.y + 0.5f;
					}
				}
			}

			if(movingRight == true)
			{
				witchToMoveRigidBody.velocity = new Vector3 (moveVelocity, witchToMoveRigidBody.velocity.y, 0f);
			}
			else
			{
				witchToMoveRigidBody.velocity = new Vector3 (-moveVelocity, witchToMoveRigidBody.velocity.y, 0f);
			}

			// While the witch is below this height, its vertical speed is replaced every frame
			// with jumpForce times 0.7 to 1.4, so 10 gives 7 to 14.
			if(witchToMoveRigidBody.transform.position.y < minimumheight)
			{
				witchToMoveRigidBody.velocity = new Vector3 (witchToMoveRigidBody.velocity.x, jumpForce * Random.Range (0.7f, 1.4f), 0f);
				if(thePlayer != null)
				{
					minimumheight = thePlayer.transform.position.y + 0.5f;
				}
			}

			// At zero horizontal speed the last facing is kept.
			if(witchToMoveRigidBody.velocity.x > 0)
			{
				witchToMove.transform.localScale = new Vector3 (1f, 1f, 1f);
			}
			else if (witchToMoveRigidBody.velocity.x < 0)
			{
				witchToMove.transform.localScale = new Vector3 (-1f, 1f, 1f);
			}

			//sound
			if(thePlayer != null)
			{
				distanceToPlayer = Vector2.Distance (witchToMoveRigidBody.transform.position, thePlayer.transform.position);
			}
			else
			{
				// Without a player the distance counts as 5, so laughs still happen whenever
				// distanceToLaugh exceeds 5.
				distanceToPlayer = 5f;
			}

			if(distanceToPlayer < distanceToLaugh)
			{
					if(canLaugh == true)
					{
						canLaugh = false;
						witchLaughSound.pitch = Random.Range(1.2f, 1.4f);
						witchLaughSound.Play();
						StartCoroutine(ResetLaught());
					}
			}

			//Fire
			if(thePlayer != null)
			{
				// Shoots only when facing the player: moving left while to their right here, or
				// moving right while to their left below.
				if(distanceToPlayer < distanceToShoot)
				{
					if(canShoot == true)
					{
						if(witchToMoveRigidBody.velocity.x < 0)
						{
							if(witchToMove.transform.position.x > thePlayer.transform.position.x)
							{
								canShoot = false;
								StartCoroutine(Fire());
							}
						}
					}
				}
			
				if(distanceToPlayer < distanceToShoot)
				{
					if(canShoot == true)
					{
						if(witchToMoveRigidBody.velocity.x > 0)
						{
							if(witchToMove.transform.position.x < thePlayer.transform.position.x)
							{
								canShoot = false;
								StartCoroutine(Fire());
							}
						}
					}
				}
			}
			// The parts holder copies position and facing, so the freed parts appear where the
			// body was.
			partsHolder.transform.position = witchToMove.transform.position;
			partsHolder.transform.localScale = witchToMove.transform.localScale;
		}
		else if(isAlive == true)
		{
			EnableBodyParts();
			isAlive = false;
		}
	}

	void EnableBodyParts()
	{
		for(int i = 0; i < bodyParts.Length; i++)
		{
			bodyParts[i].gameObject.SetActive(true);
			bodyParts[i].gameObject.transform.localScale = partsHolder.transform.localScale;
		}

		Instantiate(particleBlast, partsHolder.transform.position, partsHolder.transform.rotation);

		// A roll of 0 or 1 (20%) gives a coin; any other roll plays the scream at the pitch chosen
		// in Start.
		int randomSpawn = Random.Range (0,10);

		if (randomSpawn < 2)
		{
			Instantiate(coin, partsHolder.transform.position, partsHolder.transform.rotation);
		}
		else if(GetComponent<AudioSource>() != null)
		{
			witchScream.pitch = witchScreamPitch;
			witchScream.Play();
		}
	}

	IEnumerator ResetLaught()
	{
		// The laugh cooldown lasts 5 to 10 seconds; if the body is gone by then, canLaugh stays
		// false.
		yield return new WaitForSeconds(Random.Range (5f, 10f));
		if(witchToMoveRigidBody != null)
		{
			canLaugh = true;
		}
	}

	void Shoot()
	{
	}

	IEnumerator Fire()
	{
		if(witchToMoveRigidBody != null)	
		{
			witchAnim.SetTrigger("Shoot");
			Instantiate(witchBullet, shootSource.transform.position, shootSource.transform.rotation);
			Instantiate(shootParticle, shootSource.transform.position, shootSource.transform.rotation);
			numberOfShots = numberOfShots - 1;
			yield return new WaitForSeconds (0.3f);
			if(witchToMove != null && thePlayer!= null)
			{
				if(numberOfShots > 0)
				{
					if(witchToMoveRigidBody.velocity.x < 0)
					{
						// Another shot follows 0.3 s later only while shots remain, the witch
						// still faces the player and is more than 2.5 units away. With
						// numberOfShots at 3, a burst holds up to three shots.
						if(witchToMove.transform.position.x > thePlayer.transform.position.x && distanceToPlayer > 2.5f)
						{
							StartCoroutine(Fire());
							yield break;
						}
					}
				}

				if(numberOfShots > 0)
				{
					if(witchToMoveRigidBody.velocity.x >0)
					{
						if(witchToMove.transform.position.x < thePlayer.transform.position.x && distanceToPlayer > 2.5f)
						{
							StartCoroutine(Fire());
							yield break;
						}
					}
				}
				// A burst that stops while the witch and player are still present ends in
				// ResetFire's 4 s cooldown.
				StartCoroutine(ResetFire());
			}
		}
	}

	IEnumerator ResetFire()
	{
		yield return new WaitForSeconds(4f);
		numberOfShots = initialNumberOfShots;
		canShoot = true;
	}
}
