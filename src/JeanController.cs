/*
 * Runs a boss that charges sideways between walls, stuns itself on each wall hit, then turns,
 * fires and charges again a little faster, and takes bullet damage only while stunned. Update
 * drives the charge while the boss is alive; after death it walks the player toward the boss.
 * OnTriggerEnter2D starts JeanCrash on wall contact, applies damage, and starts JeanDeath once
 * health reaches zero. JeanDeath plays a chain of explosions and then destroys the object. The
 * injured flag, set and cleared inside JeanCrash, gates damage, and bashcounter counts crashes to
 * schedule enemy spawns and speech text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JeanController : MonoBehaviour {

	private PlayerController thePlayer;
	/// <summary>
	/// Set true on death and cleared for good once the player is grounded within 4 units of the
	/// boss.
	/// </summary>
	private bool movePlayer; 
	private float distanceToPlayer;

	private LevelManager theLevelManager;
	public string[] firstTextToDisplay;
	public string[] secondTextToDisplay;

	public int myHealth;
	public float breakTime; 
	public float moveSpeed;
	/// <summary>
	/// Speed restored after each crash; it grows by 10% per wall hit while below 14. For example,
	/// 10 becomes 11, then 12.1, 13.31 and 14.641, and then stops growing.
	/// </summary>
	private float initialMoveSpeed;
	private Rigidbody2D myRigidBody; 
	public Animator myAnimator; 
	private ShakeCameraController theCameraShaker;
	private bool movingRight;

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

	private AudioSource jeanScream; 
	public AudioSource elasticSound;
	public AudioSource stoneSound;

	public Transform bulletSpawnTransform; 
	public GameObject myBullet; 

	private SpriteRenderer theSpriteRenderer; 
	public float flashLength; 
	/// <summary>
	/// True only during the stun window of JeanCrash; bullets reduce health only while it is set.
	/// </summary>
	private bool injured; 
	public GameObject deathParticles; 
	public GameObject hitParticles; 

	/// <summary>
	/// Number of wall crashes so far, starting at 0; JeanCrash reads it to pick spawns and speech.
	/// </summary>
	private int bashcounter;
	private Transform zombieSpawner;
	public GameObject zombie;
	public GameObject skeleton;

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

	private MusicController theMusicController;

	// Use this for initialization
	void Start () {
		theCamera = FindObjectOfType<CameraController> ();
		thePlayer = FindObjectOfType<PlayerController>();
		theLevelManager = FindObjectOfType<LevelManager> ();
		myRigidBody = GetComponent<Rigidbody2D>();
		theSpriteRenderer = GetComponent<SpriteRenderer>();
		myAnimator = GetComponent<Animator>();
		// An object named ZombieSpawner must exist in the scene, or reading its transform fails
		// here.
		zombieSpawner = GameObject.Find("ZombieSpawner").transform;
		jeanScream = GetComponent<AudioSource>();
		initialMoveSpeed = moveSpeed;
		movingRight = true;

		if(GetComponent<ShakeCameraController>() != null){
			theCameraShaker = GetComponent<ShakeCameraController>();
		}

		if(FindObjectOfType<MusicController>() != null){
			theMusicController = FindObjectOfType<MusicController>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Only the x velocity is set, so gravity keeps acting on y. During a crash moveSpeed is 0,
		// so the boss stands still.
		if(isAlive){
			if(movingRight == true){
				myRigidBody.velocity = new Vector3(moveSpeed, myRigidBody.velocity.y, 0f);
			}else{
				myRigidBody.velocity = new Vector3(-moveSpeed, myRigidBody.velocity.y, 0f);
			}
			// Facing follows the sign of the x velocity. At zero velocity the scale is left alone,
			// which lets the flip in JeanCrash persist while stopped.
			if(myRigidBody.velocity.x > 0f){
				transform.localScale = new Vector3(1f, 1f, 1f);
			}else if(myRigidBody.velocity.x < 0f){
				transform.localScale = new Vector3(-1f, 1f, 1f);
			}
		}else{
			// After death the player has canMove off, and this block steers the player toward the
			// boss instead.
			distanceToPlayer = Mathf.Abs(thePlayer.transform.position.x - transform.position.x);
			if(distanceToPlayer <= 4f && thePlayer.isGrounded == true){
				movePlayer = false; 
				thePlayer.myRigidBody.velocity = Vector3.zero;
			}

			if(movePlayer == true && thePlayer.isGrounded == true){
				// The player is pushed toward the boss at the player's own speed with y zeroed,
				// and only while grounded.
				if(transform.position.x > thePlayer.transform.position.x){
					thePlayer.myRigidBody.velocity = new Vector3(thePlayer.moveSpeed, 0f, 0f);
				}else if(transform.position.x < thePlayer.transform.position.x){
					thePlayer.myRigidBody.velocity = new Vector3(-thePlayer.moveSpeed, 0f, 0f);
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Wall" && isAlive == true){
			theCameraShaker.ShakeCamera();
			StartCoroutine(JeanCrash());
			// Speed grows once per wall hit, but the new value only takes effect when JeanCrash
			// restores moveSpeed.
			if(initialMoveSpeed < 14){
				initialMoveSpeed = initialMoveSpeed * 1.1f;
			}
		}
		if(other.tag == "Bullet" && isAlive == true){
			if(other.gameObject.GetComponent<BulletController>() != null){
				// Bullets that hit outside the stun window change nothing, though the death check
				// below still runs.
				if(injured == true){

					myHealth -= other.gameObject.GetComponent<BulletController>().damageToGive;

					Instantiate(hitParticles, other.transform.position, other.transform.rotation);

					theSpriteRenderer.color = new Color(1f, 0f, 0f, 1f);
					StartCoroutine(ResetColor());
					UpdateHeartMeter();
				}
			}
			if(myHealth <= 0 && isAlive == true){
				isAlive = false;
				thePlayer.invincible = true;
				thePlayer.canMove = false;
				// Starts the post-death walk handled in Update.
				movePlayer = true;
				StartCoroutine(JeanDeath());
				if(GetComponent<ShakeCameraController>() != null){
					theCameraShaker.ShakeCamera();
				}
				if(theMusicController != null){
					theMusicController.StopLevelMusic();
				}
			}
		}
	}

	/// <summary>
	/// Crash sequence while alive: stop, wait 0.5 s, reverse direction, stay stunned for breakTime,
	/// wait 0.5 s, flip the sprite, wait 0.5 s, then shoot, which takes 1.5 s, and resume. With
	/// breakTime 1 it lasts about 4 s.
	/// </summary>
	IEnumerator JeanCrash(){
		bashcounter++;

		moveSpeed = 0; 
		myAnimator.SetBool("Run", false);
		myAnimator.SetTrigger("Crash");

		jeanScream.Play();
		stoneSound.Play();

		yield return new WaitForSeconds(0.5f);
		// The direction flips while moveSpeed is 0, so the sprite only turns at the explicit flip
		// below.
		movingRight = !movingRight; 
		jeanScream.pitch = Random.Range(0.4f, 0.6f);

		myAnimator.SetBool("Injured", true);
		injured = true;

		// If the boss dies during the stun, it stays injured, and the shot and the resume are
		// skipped.
		if(isAlive){
			yield return new WaitForSeconds(breakTime);
			// Each crash shortens the stun by 0.1 until it is no longer above 0.7, so later stuns
			// give the player less time to hit.
			if(breakTime > 0.7f){
				breakTime -= 0.1f;
			}
			myAnimator.SetBool("Injured", false);
			injured = false;
		}

		yield return new WaitForSeconds(0.5f);
		if(transform.localScale.x == 1f){
			transform.localScale = new Vector3(-1f, 1f, 1f);
		}else{
			transform.localScale = new Vector3(1f, 1f, 1f);
		}

		yield return new WaitForSeconds(0.5f);
		if(isAlive == true){
			myAnimator.SetTrigger("Shoot");
			elasticSound.Play(); 
			yield return new WaitForSeconds(0.5f);
			Instantiate(myBullet, bulletSpawnTransform.transform.position, bulletSpawnTransform.transform.rotation);
			yield return new WaitForSeconds(1f);
		}

		if(isAlive){
			myAnimator.SetBool("Run", true);
			moveSpeed = initialMoveSpeed;
			// Spawn schedule: zombies on crashes 3, 6 and 9 and on every crash from 12 on, speech
			// on crash 7, and skeletons on crashes 8, 16, 24 and 32.
			if(bashcounter == 3 || bashcounter == 6 || bashcounter == 9 || bashcounter >= 12){
				Instantiate(zombie, zombieSpawner.transform.position, zombieSpawner.transform.rotation);
			}
			if(bashcounter == 7){
				// The text is indexed by activeLanguage, so firstTextToDisplay needs an entry for
				// every language index in use.
				theLevelManager.textToDisplay = firstTextToDisplay[theLevelManager.activeLanguage];
				theLevelManager.UpdateSpeechText();
			}
			if(bashcounter == 8 || bashcounter == 16 || bashcounter == 24 || bashcounter == 32){
				Instantiate(skeleton, zombieSpawner.transform.position, zombieSpawner.transform.rotation);
			}
		}

	}


	/// <summary>
	/// Each loop step tints the sprite red, shortens the delay by 0.05, waits, and spawns an
	/// explosion within 1 unit sideways and up to 2 units above the boss. It then shakes the camera
	/// and schedules the color reset.
	/// </summary>
	IEnumerator JeanDeath(){

		moveSpeed = 0; 
		myAnimator.SetBool("Run", false);
		myAnimator.SetBool("Injured", true);

		theCameraShaker.shakeAmount = 0.2f;
		theCamera.UpdateFollowAhead (3f, 0.5f);

		hugeBullet.SetActive(true);

		for(int i = 0; i < numberOfExplosions; i ++){
			theSpriteRenderer.color = new Color(1f, 0f, 0f, 1f);
			// For example, starting at 0.5 the base delay goes 0.45, 0.40 and so on. Abs keeps the
			// wait positive once the jittered value drops below zero.
			timeBetweenExplosions -= 0.05f;

			// The position is taken before the wait, so the explosion appears where the boss stood
			// when the step began.
			Vector3 spawnPosition = new Vector3(transform.position.x +Random.Range(-1f, 1f), transform.position.y +Random.Range(0f, 2f), 0); 

			yield return new WaitForSeconds(Mathf.Abs(timeBetweenExplosions + Random.Range(-0.2f,0.2f)));
			Instantiate(bossExplosion, spawnPosition, transform.rotation);
			theCameraShaker.ShakeCamera();
			StartCoroutine(ResetColor());
			// The second speech appears on the seventh explosion, so it needs numberOfExplosions
			// above 6.
			if(i == 6){
				theLevelManager.textToDisplay = secondTextToDisplay[theLevelManager.activeLanguage];
				theLevelManager.UpdateSpeechText();
			}

			// The last explosion spawns the blast, particles and parts. The camera position is
			// saved before the final shake and handed back through ResetPosition after 0.3 s, and
			// then the object is destroyed.
			if(i == (numberOfExplosions - 1)){
				theCameraShaker.shakeAmount = 1f;
				thunderPanel.SetActive(true);

				Instantiate(bossBlast, new Vector3(transform.position.x, transform.position.y + 1f, 0), transform.rotation);
				Instantiate(deathParticles, transform.position, transform.rotation);
				Instantiate(bossParts, transform.position, transform.rotation);

				theCameraTempPosition = theCamera.transform.position;
				theCameraShaker.ShakeCamera();
				yield return new WaitForSeconds(0.3f);
				bossLevelEnd.SetActive(true);
				theCamera.ResetPosition(theCameraTempPosition);

				Destroy(gameObject);
			}

		}
	
	}

	/// <summary>
	/// Waits flashLength and then restores white. Each hit starts its own reset, so overlapping
	/// flashes end at the last one's timing.
	/// </summary>
	IEnumerator ResetColor(){
		if(myRigidBody != null){
			yield return new WaitForSeconds (flashLength);
			theSpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
		}
	}


	/// <summary>
	/// Each heart stands for 10 health. Below 90 the method only empties hearts from heart10
	/// downward and never refills them. For example, health 55 empties hearts 7 to 10, and health 5
	/// leaves only heart1 full.
	/// </summary>
	public void UpdateHeartMeter (){
		if(myHealth >= 90){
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
		}else if(myHealth >= 80){
			heart10.sprite = heartEmpty;
		}else if(myHealth >= 70){
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
		}else if(myHealth >= 60){
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
		}else if(myHealth >= 50){
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
		}else if(myHealth >= 40){
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
		}else if(myHealth >= 30){
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
		}else if(myHealth >= 20){
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
			heart4.sprite = heartEmpty;
		}else if(myHealth >= 10){
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
			heart4.sprite = heartEmpty;
			heart3.sprite = heartEmpty;
		}else if(myHealth >= 1){
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
			heart4.sprite = heartEmpty;
			heart3.sprite = heartEmpty;
			heart2.sprite = heartEmpty;
		}else if(myHealth <= 0){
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
