/*
 * Runs a boss fight in which the boss patrols between two markers, fires volleys at the player,
 * takes damage from bullets and plays a scripted death. Everything in Update and the hit handler
 * is gated by isAlive, which the cutscene script sets to true when the fight begins. Two
 * coroutines, FireWild and FireSingleChip, share the running flag: each clears it while firing and
 * sets it again when done, and Update stops the boss whenever it is false. Each bullet hit lowers
 * myHealth and breakTime, redraws the ten-heart meter and may swap the moving platforms. When
 * health reaches zero, BossDeath freezes the player, runs the explosion loop and destroys the
 * boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KollesController : MonoBehaviour {

	private PlayerController thePlayer;
	private bool movePlayer;

	private LevelManager theLevelManager;
	public string[] firstTextToDisplay;
	public string[] secondTextToDisplay;

	/// <summary>
	/// Each bullet hit subtracts 4, and UpdateHeartMeter reads it in steps of 10. Starting from
	/// 100, for example, the boss dies on the 25th hit.
	/// </summary>
	public int myHealth;
	/// <summary>
	/// Sets the pause before each wild volley and the pause after a single chip. Each hit takes
	/// 0.05 off while it is still above minBreakTime, so it can settle up to 0.05 below that
	/// minimum.
	/// </summary>
	public float breakTime;
	public float minBreakTime;
	public float moveSpeed;

	private Rigidbody2D myRigidBody;

	public Animator myAnimator;
	private ShakeCameraController theCameraShaker;

	public Transform leftMax;
	public Transform rightMax;
	/// <summary>
	/// Starts false, so the boss first walks left, which matches the left-facing scale set in
	/// Start.
	/// </summary>
	private bool movingRight;

	/// <summary>
	/// Cleared by both firing coroutines and set again when they finish. If the two overlap,
	/// whichever finishes last decides whether the boss walks.
	/// </summary>
	public bool running;

	public Image heart1;
	public Image heart2;
	public Image heart3;
	public Image heart4;
	public Image heart5;
	public Image heart6;
	public Image heart7;
	public Image heart8;
	public Image heart9;
	public Image heart10;
	public Sprite heartFull;
	public Sprite heartEmpty;

	public bool isAlive;

	public Transform bulletSpawnTransform;
	public GameObject myBullet;
	public GameObject trippleChips;
	/// <summary>
	/// Stops Update from starting a second FireWild while one is running. It is cleared only at the
	/// end of FireWild, and only while the boss is alive.
	/// </summary>
	private bool isShooting;

	private SpriteRenderer theSpriteRenderer;
	public float flashLength;
	private bool injured;

	public GameObject deathParticles;
	public GameObject hitParticles;
	public GameObject saltParticles;

	/// <summary>
	/// Counts wild volleys. The 12th volley shows the first speech, and every 8th volley spawns a
	/// witch.
	/// </summary>
	private int bashcounter;
	private Transform witchSpawner;
	public GameObject witch;

	public int numberOfExplosions;
	public float timeBetweenExplosions;
	public GameObject bossExplosion;
	public GameObject bossBlast;
	public GameObject bossParts;
	public GameObject thunderPanel;
	public GameObject hugeBullet;
	public GameObject bossLevelEnd;

	private CameraController theCamera;
	private Vector3 theCameraTempPosition;
	/// <summary>
	/// Armed when the player crosses x 40–42. Once the player then passes x 30 or x 52, it triggers
	/// one follow-ahead change and disarms.
	/// </summary>
	private bool canUpdateCamera;

	public KollesMovingGrounds leftGround;
	public KollesMovingGrounds rightGround;

	/// <summary>
	/// Each hit decrements it, and the platforms swap only when it reaches exactly -1. Because
	/// FireSingleChip resets it to 0 about breakTime + 1.6 s after a hit, only a hit that lands
	/// while it is 0 swaps them. Further hits inside that window push it to -2, -3 and so on.
	/// </summary>
	private float hitCounter;
	private MusicController theMusicController;

	// Use this for initialization
	void Start () {

		theCamera = FindObjectOfType<CameraController> ();

		thePlayer = FindObjectOfType<PlayerController> ();
		theLevelManager = FindObjectOfType<LevelManager>();

		myRigidBody = GetComponent<Rigidbody2D> ();

		theSpriteRenderer = GetComponent<SpriteRenderer> ();

		myAnimator = GetComponent<Animator> ();
		// The scene must contain an object named WitchSpawner; otherwise Find returns null and
		// reading .transform throws here.
		witchSpawner = GameObject.Find ("WitchSpawner").transform;

		running = true;

		if (GetComponent<ShakeCameraController>() != null) {
			theCameraShaker = GetComponent<ShakeCameraController> ();
		}

		if (FindObjectOfType<MusicController>() != null) {
			theMusicController = FindObjectOfType<MusicController> ();
		}



		transform.localScale = new Vector3 (-1f, 1f, 1f);

	}
	
	// Update is called once per frame
	void Update () {
		if (isAlive) {

			// Moves the camera opposite to the player's height at half scale, so a player at y = 4
			// gives an offset of -2.
			theCamera.verticalOffset = thePlayer.transform.position.y * -0.5f;

			if (thePlayer.transform.position.x > 40f && thePlayer.transform.position.x < 42f && !canUpdateCamera) {
				canUpdateCamera = true;

			} else if (canUpdateCamera) {
				if (thePlayer.transform.position.x < 30f) {
					canUpdateCamera = false;
					theCamera.UpdateFollowAhead (6f, 0.8f);
				} else if (thePlayer.transform.position.x > 52f) {
					canUpdateCamera = false;
					theCamera.UpdateFollowAhead (-6f, 0.8f);
				}
			}

			// Velocity is rewritten every frame, and the direction only reverses after the boss
			// has reached or passed a marker.
			if (running) {
				myAnimator.SetBool ("Run", true);
				if (movingRight) {
					myRigidBody.velocity = new Vector3 (moveSpeed, myRigidBody.velocity.y, 0f);
					if (transform.position.x >= rightMax.position.x) {
						movingRight = false;
					}
				} else {
					myRigidBody.velocity = new Vector3 (-moveSpeed, myRigidBody.velocity.y, 0f);
					if (transform.position.x <= leftMax.position.x) {
						movingRight = true;
					}
				}
			} else {
				myAnimator.SetBool ("Run", false);
				myRigidBody.velocity = Vector3.zero;
			}

			//Flipping logic
			if (myRigidBody.velocity.x > 0f) {
				transform.localScale = new Vector3 (1f, 1f, 1f);
			} else if (myRigidBody.velocity.x < 0f) {
				transform.localScale = new Vector3 (-1f, 1f, 1f);
			}


			// While the player stays above y = 0, FireWild leaves running false and clears
			// isShooting, so a new volley starts on the next frame.
			if (thePlayer.transform.position.y > 0f && !isShooting) {
				isShooting = true;
				StartCoroutine (FireWild ());
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		// Damage only counts for colliders carrying a BulletController, but the death check below
		// runs for any collider tagged Bullet.
		if (other.tag == "Bullet" && isAlive) { 
			if (other.gameObject.GetComponent<BulletController> () != null) {
				myHealth = myHealth - 4;
				Instantiate (hitParticles, other.transform.position, other.transform.rotation);

				theSpriteRenderer.color = new Color (1f, 0f, 0f, 1f);
				StartCoroutine (ResetColor ());

				//Update HealthBar
				UpdateHeartMeter ();

				//Fire single Chip
				StartCoroutine(FireSingleChip ());

				//logic to move platforms
				hitCounter--;
				if (hitCounter == -1f) {
					leftGround.SwitchPositions ();
					rightGround.SwitchPositions ();
					theCameraShaker.ShakeCamera ();
				}

				//Increase Boss Shoot Speed, by shortning gaptime
				if (breakTime > minBreakTime) {
					breakTime = breakTime - 0.05f;
				}

				}
			// Clearing isAlive stops Update, and it stops any FireWild still waiting from spawning
			// again.
			if (myHealth <= 0 && isAlive) {
				isAlive = false;
				//kill boss
				thePlayer.invincible = true;
				thePlayer.canMove = false;
				StartCoroutine (BossDeath ());
				if (GetComponent<ShakeCameraController> () != null) {
			theCameraShaker.ShakeCamera ();
				}
				if (theMusicController != null) {
			theMusicController.StopLevelMusic ();
				}
			}

			}

	}

	/// <summary>
	/// Halts the boss and waits one end of frame before the Jump trigger and another before
	/// spawning. The chip comes out a frame after the jump starts, and walking resumes after
	/// breakTime.
	/// </summary>
	IEnumerator FireSingleChip() {
		running = false;
		yield return new WaitForEndOfFrame ();
		myAnimator.SetTrigger ("Jump");
		yield return new WaitForEndOfFrame ();
		Instantiate (myBullet, bulletSpawnTransform.position, bulletSpawnTransform.rotation);
		Instantiate (saltParticles, bulletSpawnTransform.position, bulletSpawnTransform.rotation);
		yield return new WaitForSeconds (breakTime);
		running = true;
		yield return new WaitForSeconds (1.6f);
		hitCounter = 0;
	}

	/// <summary>
	/// Waits breakTime scaled by a random 0.9–1.1, so a breakTime of 2 gives 1.8–2.2 s. It then
	/// fires three chips and waits breakTime/3 before deciding whether to walk again.
	/// </summary>
	IEnumerator FireWild() {
		running = false;
		yield return new WaitForSeconds (breakTime * Random.Range(0.9f,1.1f));
		if (isAlive) {
			myAnimator.SetTrigger ("Jump");
			yield return new WaitForEndOfFrame ();
			Instantiate (trippleChips, bulletSpawnTransform.position, bulletSpawnTransform.rotation);
			Instantiate (saltParticles, bulletSpawnTransform.position, bulletSpawnTransform.rotation);

			bashcounter++;
			// Matches only once, so the first speech is shown a single time.
			if (bashcounter == 12) {
				theLevelManager.textToDisplay = firstTextToDisplay[theLevelManager.activeLanguage];
				theLevelManager.UpdateSpeechText ();
			}

			// True at 8, 16, 24 and so on.
			if (bashcounter % 8 == 0) {
				Instantiate (witch, witchSpawner.position, witchSpawner.rotation);
			}
		}
		yield return new WaitForSeconds (breakTime / 3f);
		if (isAlive) {
			isShooting = false;
			// Running resumes while the player is at or below y = 0; otherwise the next volley
			// follows right away.
			if (thePlayer.transform.position.y <= 0f) {
				running = true;
			}
		}
	}

	/// <summary>
	/// Freezes the boss and player facing each other, pulls the camera ahead, drops both platforms,
	/// then spaces the explosions ever closer together.
	/// </summary>
	IEnumerator BossDeath() {
		moveSpeed = 0f;
		myAnimator.SetBool ("Run", false);

		thePlayer.canMove = false;
		thePlayer.myRigidBody.velocity = Vector3.zero;

		// If the boss is to the right of the player, the player is set to scale +1 and the boss to
		// -1; otherwise the reverse.
		if (this.transform.position.x > thePlayer.transform.position.x) {
			thePlayer.transform.localScale = new Vector3 (1f, 1f, 1f);
			this.transform.localScale = new Vector3 (-1f, 1f, 1f);
		} else {
			thePlayer.transform.localScale = new Vector3 (-1f, 1f, 1f);
			this.transform.localScale = new Vector3 (1f, 1f, 1f);
		}

		//turn up camera shake
		theCameraShaker.shakeAmount = 0.2f;
		theCamera.leaveSpaceOnRight = false;
		theCamera.UpdateFollowAhead (8f, 0.5f);

		//Switch Active Game Objects
		hugeBullet.SetActive(true);

		//Move Platforms down
		leftGround.GoDown ();
		rightGround.GoDown ();

		for (int i = 0; i < numberOfExplosions; i++) {
			theSpriteRenderer.color = new Color (1f, 0f, 0f, 1f);

			//Increase Animation SPeed
			timeBetweenExplosions = timeBetweenExplosions - 0.05f;

			//Spawn explosions
			Vector3 spawnPosition = new Vector3 (this.transform.position.x + Random.Range (-1f, 1f), this.transform.position.y + Random.Range(0f,2f),0f);
			yield return new WaitForSeconds (Mathf.Abs(timeBetweenExplosions + Random.Range (-0.2f, 0.2f)));
				Instantiate (bossExplosion, spawnPosition, this.transform.rotation);
			theCameraShaker.ShakeCamera ();
			StartCoroutine (ResetColor ());

			//update words
			if (i == 6) {
				theLevelManager.textToDisplay = secondTextToDisplay [theLevelManager.activeLanguage];
				theLevelManager.UpdateSpeechText ();
			}

			if (i == numberOfExplosions - 1) {
				//if last a flash
				theCameraShaker.shakeAmount = 1f;
				thunderPanel.SetActive (true);
				Instantiate (bossBlast, new Vector3(this.transform.position.x, this.transform.position.y + 1f, 0f), this.transform.rotation);
				Instantiate (deathParticles, this.transform.position, this.transform.rotation);
				Instantiate (bossParts, this.transform.position, this.transform.rotation);

				// Captured just before the final shake and handed back to the camera after the 0.3
				// s flash.
				theCameraTempPosition = theCamera.transform.position;

				theCameraShaker.ShakeCamera ();

				yield return new WaitForSeconds (0.3f);

				bossLevelEnd.SetActive (true);
				theCamera.ResetPosition (theCameraTempPosition);
				Destroy (this.gameObject);
			}
		}
	}


	/// <summary>
	/// Restores white only if Start has found a rigidbody. Overlapping calls each reset after their
	/// own delay, so an earlier flash can clear a later one early.
	/// </summary>
	IEnumerator ResetColor() {
		if (myRigidBody != null) {
			yield return new WaitForSeconds (flashLength);
			theSpriteRenderer.color = new Color (1f, 1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Maps health to hearts in bands of 10, emptying from heart10 down. For example, 76 falls in
	/// the ≥70 band, which empties hearts 10 and 9. Only the ≥90 band fills hearts, so this meter
	/// never refills partly.
	/// </summary>
	public void UpdateHeartMeter(){
		if (myHealth >= 90) {
			heart1.sprite = heartFull;
			heart2.sprite = heartFull;
			heart3.sprite = heartFull;
			heart4.sprite = heartFull;
			heart5.sprite = heartFull;
			heart6.sprite = heartFull;
			heart7.sprite = heartFull;
			heart8.sprite = heartFull;
			heart9.sprite = heartFull;
			heart10.sprite = heartFull;
		} else if (myHealth >= 80) {
			heart10.sprite = heartEmpty;
		} else if (myHealth >= 70) {
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
		} else if (myHealth >= 60) {
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
		} else if (myHealth >= 50) {
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
		} else if (myHealth >= 40) {
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
		} else if (myHealth >= 30) {
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
		} else if (myHealth >= 20) {
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
			heart4.sprite = heartEmpty;
		} else if (myHealth >= 10) {
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
			heart4.sprite = heartEmpty;
			heart3.sprite = heartEmpty;
		} else if (myHealth >= 1) {
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
			heart4.sprite = heartEmpty;
			heart3.sprite = heartEmpty;
			heart2.sprite = heartEmpty;
		} else if (myHealth <= 0) {
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
			heart4.sprite = heartEmpty;
			heart3.sprite = heartEmpty;
			heart2.sprite = heartEmpty;
			heart1.sprite = heartEmpty;
		}


	}

}
