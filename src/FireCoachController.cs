/*
 * Runs a boss coach that shuttles between the leftMax and rightMax markers and reacts to its own
 * health. While isAlive is set, Update turns the reversing and forward flags into velocity, sound
 * and exhaust particles. On reaching a marker, Update calls StopCoach and starts GoBackwards or
 * GoForward, which set the next flag after breakTime and reopen canMove. Each forward charge
 * speeds the coach up, and set charge counts spawn enemies on the way back. At zero health
 * BossDeath plays a timed explosion sequence and destroys the object, while the dead branch of
 * Update walks the player toward the wreck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FireCoachController : MonoBehaviour {
	private PlayerController thePlayer;
	private bool movePlayer;
	private float distanceToPlayer;
	private LevelManager theLevelManager;
    public string[] firstTextToDisplay;
	public string[] secondTextToDisplay;
	public int myHealth;
	public bool isAlive;
	public ParticleSystem theParticleSystem;
	private float absVelocity;

	private float moveSpeed;
	public float maxMoveSpeed;
	public float reverseSpeed;
	public float speedUpSpeed;
	/// <summary>
	/// Lowered by 0.2 on each of the first eleven forward charges in GoForward.
	/// </summary>
	public float timeBetweenShots = 2;
	private bool canMove;
	public float breakTime;

	private Rigidbody2D myRigidBody;
	public Animator myAnimator;
	public bool reversing;
	public bool forward;
	public Transform leftMax;
	public Transform rightMax;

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

	private AudioSource puffSound;
	private float initialPuffSoundPitch;
	public AudioSource kschtSound;
	private bool canPlayKschtSound;
	public AudioSource reverseSound;
	private float reverseSoundTimer;

	private SpriteRenderer theSpriteRenderer;
	private SpriteRenderer theChimneyRenderer;
	/// <summary>
	/// Seconds the sprite and chimney stay red after each BossDeath flash, before ResetColor
	/// restores white.
	/// </summary>
	private float flashLength = 0.05f;
	private bool injured;
	public GameObject deathParticles;
	public GameObject hitParticles;

	/// <summary>
	/// Counts forward charges; GoForward uses it to cap the difficulty ramp and GoBackwards uses it
	/// to pick enemy spawns.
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
	private ShakeCameraController theCameraShaker;
	private Vector3 theCameraTempPosition;

	private MusicController theMusicController;

	// Use this for initialization
	void Start () {
		theCamera = FindObjectOfType<CameraController>();
		thePlayer = FindObjectOfType<PlayerController>();
		theLevelManager = FindObjectOfType<LevelManager>();
		myRigidBody = GetComponent<Rigidbody2D>();
		theSpriteRenderer = GetComponent<SpriteRenderer>();
		// Needs a ChimneyController in the scene, because the chimney sprite is tinted together
		// with the coach.
		theChimneyRenderer = FindObjectOfType<ChimneyController>().GetComponent<SpriteRenderer>();
		myAnimator = GetComponent<Animator>();
		// Needs a scene object named exactly ZombieSpawner; GoBackwards spawns zombies and
		// skeletons at its position.
		zombieSpawner = GameObject.Find("ZombieSpawner").transform;
		puffSound = GetComponent<AudioSource>();
		// Saved so the slow-speed branch of Update can restore the original pitch after fast
		// movement raises it.
		initialPuffSoundPitch = puffSound.pitch;
		canMove = true;
		// Cached only when this object has the component, but BossDeath still calls it.
		if (GetComponent<ShakeCameraController>() != null)
		{
			theCameraShaker = GetComponent<ShakeCameraController>();
		}
		if (FindObjectOfType<MusicController>() != null)
		{
			theMusicController = FindObjectOfType<MusicController>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isAlive)
		{
			// Above 3 units per second in either direction, pitch follows speed and the exhaust
			// gets denser. For example, velocity -8 gives pitch 0.8 and bursts of 20 particles
			// every 0.1 s, against 5 to 10 particles every 0.5 s when slow.
			if (myRigidBody.velocity.x < -3 || myRigidBody.velocity.x > 3)
			{
				puffSound.pitch = Mathf.Abs(myRigidBody.velocity.x / 10);
				ParticleSystem.MainModule theStartSpeed = theParticleSystem.main;
				theStartSpeed.startSpeed = 6f;
				theParticleSystem.emission.SetBursts(new ParticleSystem.Burst[]{ new ParticleSystem.Burst (0f, 20, 20, 0, 0.1f)});
			}
			else
			{
				puffSound.pitch = initialPuffSoundPitch;
				ParticleSystem.MainModule theStartSpeed = theParticleSystem.main;
				theStartSpeed.startSpeed = 3f;
				theParticleSystem.emission.SetBursts(new ParticleSystem.Burst[]{ new ParticleSystem.Burst (0f, 5, 10, 0, 0.5f)});
			}

			absVelocity = Mathf.Abs(myRigidBody.velocity.x);

			// Reversing wins over forward when both are set. The reverse sound is re-armed by a
			// one-second countdown, so it plays about once per second.
			if (reversing)
			{
				myAnimator.SetBool("Reverse", true);
				myRigidBody.velocity = new Vector3(reverseSpeed, myRigidBody.velocity.y, 0f);

				reverseSoundTimer -= Time.deltaTime;
				if (reverseSoundTimer <= 0)
				{
					reverseSound.Play();
					reverseSoundTimer = 1;
				}
			}
			else if (forward)
			{
				myAnimator.SetBool("Forward", true);
				// moveSpeed grows by speedUpSpeed each frame until the speed reaches maxMoveSpeed.
				// For example, speedUpSpeed 0.5 and maxMoveSpeed 10 take about 20 frames, so the
				// ramp depends on frame rate. The negative sign sends forward charges left, toward
				// leftMax.
				if (absVelocity < maxMoveSpeed)
				{
					moveSpeed += speedUpSpeed;
				}
				myRigidBody.velocity = new Vector3(-moveSpeed, myRigidBody.velocity.y, 0f);
				// Plays once per charge; the idle branch re-arms it.
				if (canPlayKschtSound)
				{
					kschtSound.Play();
					canPlayKschtSound = false;
				}
			}
			else
			{
				// Idle state that StopCoach leads to. Resetting moveSpeed here makes every charge
				// ramp up from zero.
				myAnimator.SetBool("Forward", false);
				myAnimator.SetBool("Reverse", false);
				reverseSound.Stop();
				canPlayKschtSound = true;
				moveSpeed = 0;
			}

			// canMove stops a coach that is still past a marker from starting a new coroutine
			// every frame. StopCoach clears it, and the coroutine sets it again after the coach
			// has had a second to move away.
			if (transform.position.x <= leftMax.position.x && canMove)
			{
				StopCoach();
				StartCoroutine(GoBackwards());
			}
			else if (transform.position.x >= rightMax.position.x && canMove)
			{
				StopCoach();
				StartCoroutine(GoForward());
			}

			// Clearing isAlive here means this branch runs only once, so BossDeath starts once.
			// The player is locked and made invincible for the sequence.
			if (myHealth <= 0)
			{
				isAlive = false;
				thePlayer.invincible = true;
				thePlayer.canMove = false;
				movePlayer = true;
				StopCoach();
				StartCoroutine(BossDeath());

				if (GetComponent<ShakeCameraController>() != null)
				{
					theCameraShaker.ShakeCamera();
				}

				if (theMusicController != null)
				{
					theMusicController.StopLevelMusic();
				}
			}
		}
		else
		{
			// After death, the grounded player is pushed toward the coach at their own moveSpeed.
			// Once within 4 units, movePlayer is cleared and the player stops for good.
			distanceToPlayer = Mathf.Abs(thePlayer.transform.position.x - transform.position.x);
			if (distanceToPlayer <= 4f && thePlayer.isGrounded)
			{
				movePlayer = false;
				thePlayer.myRigidBody.velocity = Vector3.zero;
			}
			if (movePlayer && thePlayer.isGrounded)
			{
				if (transform.position.x > thePlayer.transform.position.x)
				{
					thePlayer.myRigidBody.velocity = new Vector3(thePlayer.moveSpeed, thePlayer.myRigidBody.velocity.y, 0f);
				}
				else if (transform.position.x < thePlayer.transform.position.x)
				{
					thePlayer.myRigidBody.velocity = new Vector3(-thePlayer.moveSpeed, thePlayer.myRigidBody.velocity.y, 0f);
				}
			}
		}
	}

	/// <summary>
	/// Zeroes vertical velocity too. With both flags false, the next Update takes the idle branch
	/// and clears moveSpeed.
	/// </summary>
	void StopCoach()
	{
		canMove = false;
		forward = false;
		reversing = false;
		myRigidBody.velocity = Vector3.zero;
	}

	/// <summary>
	/// For charges 1 to 11 (bashcounter below 12), speedUpSpeed and maxMoveSpeed rise by 0.1 and
	/// breakTime drops by 0.1. After eleven charges that adds up to +1.1 and -1.1, and later
	/// charges leave the values unchanged. canMove comes back one second after the charge starts.
	/// </summary>
	IEnumerator GoForward()
	{
		yield return new WaitForSeconds(breakTime);
		if (isAlive)
		{
			forward = true;
			bashcounter += 1;
			if (bashcounter < 12)
			{
				speedUpSpeed += 0.1f;
				maxMoveSpeed += 0.1f;
				timeBetweenShots -= 0.2f;
				breakTime -= 0.1f;
			}
		}

		if (isAlive)
		{
			yield return new WaitForSeconds(1.0f);
			canMove = true;
		}
	}

	/// <summary>
	/// Reopens canMove one second after reversing starts, then spawns one second later. Charges 3,
	/// 5, 7 and 9 bring a zombie, and charges 5, 8, 10 and 15 bring a skeleton, so charge 5 brings
	/// both.
	/// </summary>
	IEnumerator GoBackwards()
	{
		yield return new WaitForSeconds(breakTime);
		if (isAlive)
		{
			reversing = true;
		}

		yield return new WaitForSeconds(1.0f);
		if (isAlive)
		{
			canMove = true;
		}

		yield return new WaitForSeconds(1.0f);
		if (isAlive)
		{
			if (bashcounter == 3 || bashcounter == 5 || bashcounter == 7 || bashcounter == 9)
			{
				Instantiate(zombie, zombieSpawner.transform.position, zombieSpawner.transform.rotation);
			}
			if (bashcounter == 5 || bashcounter == 8 || bashcounter == 10 || bashcounter == 15)
			{
				Instantiate(skeleton, zombieSpawner.transform.position, zombieSpawner.transform.rotation);
			}
		}
	}

	/// <summary>
	/// Silences exhaust and sound, pulls the camera ahead and then loops numberOfExplosions times.
	/// In each pass the coach flashes red, the wait shrinks by 0.05 s with a ±0.2 s jitter, and
	/// Mathf.Abs keeps the wait non-negative. The explosion point is picked before the wait, so it
	/// uses the coach position from before the delay. For example, timeBetweenExplosions 0.5 gives
	/// a first wait between 0.25 and 0.65 s.
	/// </summary>
	IEnumerator BossDeath()
	{
		maxMoveSpeed = 0f;
		myRigidBody.velocity = Vector3.zero;
		canPlayKschtSound = true;
		kschtSound.Play();
		puffSound.Stop();
		theParticleSystem.emission.SetBursts(new ParticleSystem.Burst[]{ new ParticleSystem.Burst (0f, 0, 0, 0, 0.1f)});
		myAnimator.SetBool("Reverse", false);
		myAnimator.SetBool("Forward", false);
		theCameraShaker.shakeAmount = 0.2f;
		theCamera.UpdateFollowAhead(3f, 0.5f);
		hugeBullet.SetActive(true);
		for (int i=0; i < numberOfExplosions; i++)
		{
			theSpriteRenderer.color = new Color (1f, 0f, 0f, 1f);
			theChimneyRenderer.color = new Color (1f, 0f, 0f, 1f);
			StartCoroutine(ResetColor());
			timeBetweenExplosions -= 0.05f;
			Vector3 spawnPosition = new Vector3(transform.position.x + Random.Range(-2f, 2f), transform.position.y + Random.Range(0f, 3f), 0f);
			yield return new WaitForSeconds(Mathf.Abs(timeBetweenExplosions + Random.Range(-0.2f, 0.2f)));
			Instantiate(bossExplosion, spawnPosition, transform.rotation);
			theCameraShaker.ShakeCamera();

			// The seventh explosion removes the exhaust and shows the second speech line in the
			// active language, so it only happens when numberOfExplosions is at least 7.
			if (i == 6)
			{
				kschtSound.Play();
				Destroy(theParticleSystem);
				theLevelManager.textToDisplay = secondTextToDisplay[theLevelManager.activeLanguage];
				theLevelManager.UpdateSpeechText();
			}

			if (i == numberOfExplosions - 1)
			{
				theCameraShaker.shakeAmount = 1;
				thunderPanel.SetActive(true);
				Instantiate(bossBlast, new Vector3 (transform.position.x, transform.position.y + 1f, 0f), transform.rotation);
				Instantiate(deathParticles, transform.position, transform.rotation);
				Instantiate(bossParts, transform.position, transform.rotation);
				// The position is saved before the final shake and restored afterward, so any
				// shake offset does not carry into the level-end view.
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
	/// Restores both tints after flashLength. Several copies can overlap, because BossDeath starts
	/// one per explosion.
	/// </summary>
	IEnumerator ResetColor()
	{
		if (theSpriteRenderer != null)
			{
				yield return new WaitForSeconds (flashLength);
				theSpriteRenderer.color = new Color (1f, 1f, 1f, 1f);
				theChimneyRenderer.color = new Color (1f, 1f, 1f, 1f);
			}
	}

	/// <summary>
	/// Ten hearts, each worth 10 health; it is public and nothing in this class calls it. Only 90
	/// or more sets hearts to full; lower bands only empty hearts from heart10 downward and leave
	/// the rest as they were. For example, 75 empties hearts 9 and 10, and 5 empties hearts 2 to
	/// 10. Heart1 empties only at 0 or below.
	/// </summary>
	public void UpdateHeartMeter()
	{
		if (myHealth >= 90)
		{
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
		}
		else if (myHealth >= 80)
		{
			heart10.sprite = heartEmpty;
		}
		else if (myHealth >= 70)
		{
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
		}
		else if (myHealth >= 60)
		{
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
		}
		else if (myHealth >= 50)
		{
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
		}
		else if (myHealth >= 40)
		{
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
		}
		else if (myHealth >= 30)
		{
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
		}
		else if (myHealth >= 20)
		{
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
			heart4.sprite = heartEmpty;
		}
		else if (myHealth >= 10)
		{
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
			heart4.sprite = heartEmpty;
			heart3.sprite = heartEmpty;
		}
		else if (myHealth >= 1)
		{
			heart10.sprite = heartEmpty;
			heart9.sprite = heartEmpty;
			heart8.sprite = heartEmpty;
			heart7.sprite = heartEmpty;
			heart6.sprite = heartEmpty;
			heart5.sprite = heartEmpty;
			heart4.sprite = heartEmpty;
			heart3.sprite = heartEmpty;
			heart2.sprite = heartEmpty;
		}
		else if (myHealth <= 0)
		{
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
