/*
 * Drives the player character each frame. Start binds the InControl actions, and Update reads them
 * to pick a horizontal speed from firing, platform and ground state, then writes that speed into
 * the Rigidbody2D velocity. Facing, the stomp box and the animator are all set from that velocity.
 * Damage goes through KnockBack, which starts a timed invincibility whose sprite flashing Update
 * plays while flashActive is set. Triggers and collisions update the respawn point, hand
 * kill-plane deaths to LevelManager, and parent the player to moving platforms. UpdateWeapon saves
 * the weapon index to PlayerPrefs, Start reads it back, and Fire uses it to index the bullet,
 * count and cooldown arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using InControl;

public class PlayerController : MonoBehaviour {
    PlayerActions playerActions;
	public bool canMove;
    public float moveSpeed;
	public float activeMoveSpeed;
    public float jumpForce;
    public Rigidbody2D myRigidBody;
    public Animator myAnimator;
	LevelManager theLevelManager;

	public Transform groundCheck;
	float groundCheckRadius = 0.5f;
	public LayerMask whatIsGround;

	public bool isGrounded;
	public bool onPlatform;

	public float onPlatformSpeedModifier;

	public float knockBackForce;
	public bool invincible;
	public float invincibleDuration;
	public SpriteRenderer playerSprite;
	public bool flashActive;
	public float flashLength;
	float flashCounter;

	public int activeWeapon;
	public GameObject[] bullet;
	public GameObject stompBox;
	public float[] waitBetweenShots;
	float timeStamp;
	public Transform firePoint;
	public int[] numberOfBullets;
	public AudioSource jump;
	public AudioSource pickUpWeaponSound;
	public GameObject splashParticle;

	public Vector3 respawnPosition;

	public GameObject thunder;
	public GameObject deadSigi;
	public GameObject deadStompParticle;
	public bool canonFiring;
	public bool isRespawning;

	// Use this for initialization
	void Start () {

		playerActions = new PlayerActions ();

		// The bindings for which you want to listen to input.
		playerActions.Up. AddDefaultBinding(Key.UpArrow);
		playerActions.Down. AddDefaultBinding(Key.DownArrow);
		playerActions.Left. AddDefaultBinding(Key.LeftArrow);
		playerActions.Right.AddDefaultBinding(Key.RightArrow);

		// You can also bind an input actions directly...
		playerActions.Left.AddDefaultBinding(InputControlType.LeftStickLeft);
		playerActions.Right.AddDefaultBinding(InputControlType.LeftStickRight);
		playerActions.Up.AddDefaultBinding(InputControlType.LeftStickUp);
		playerActions.Down.AddDefaultBinding(InputControlType.LeftStickDown);
		// ..and also to a DPadLeft DPadRight DPadUp DPadDown
		playerActions.Left.AddDefaultBinding(InputControlType.DPadLeft);
		playerActions.Right.AddDefaultBinding(InputControlType.DPadRight);
		playerActions.Up.AddDefaultBinding(InputControlType.DPadUp);
		playerActions.Down.AddDefaultBinding(InputControlType.DPadDown);

        playerActions.Fire.AddDefaultBinding(Key.LeftControl);
        playerActions.Fire.AddDefaultBinding(Key.LeftCommand);
        playerActions.Fire.AddDefaultBinding(InputControlType.Action1);
        playerActions.Jump.AddDefaultBinding(Key.Space);
        playerActions.Jump.AddDefaultBinding(InputControlType.Action2);

        playerActions.Pause.AddDefaultBinding(Key.Escape);

        myRigidBody = GetComponent<Rigidbody2D>();
        myAnimator = GetComponent<Animator>();
        theLevelManager = FindObjectOfType<LevelManager>();

        // The spawn point is the respawn position until a checkpoint trigger replaces it.
        respawnPosition = transform.position;

		activeMoveSpeed = moveSpeed;

		canMove = true;

		stompBox = GameObject.Find("StompBox");


		playerSprite = GetComponent<SpriteRenderer>();
		playerSprite.color = new Color(1f, 1f, 1f, 1f);

		// Scene Level0 always starts with weapon 0 and ignores the saved weapon; elsewhere the
		// saved index is used, or 0 when none has been saved.
		if(SceneManager.GetActiveScene().name == "Level0"){
			activeWeapon = 0;
		}
		else if(PlayerPrefs.HasKey("Weapon")){
			activeWeapon = PlayerPrefs.GetInt("Weapon");
		}
		else{
			activeWeapon = 0;
		}
	}

	// Update is called once per frame
	void Update () {

		// Recomputed every frame, so the false written by a Wall trigger lasts only until the next
		// Update.
		isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, whatIsGround);
		if(canMove){
			if(playerActions.Fire.IsPressed){
				Fire();
				// Holding fire while on ground or a platform zeroes horizontal speed; in the air
				// the speed from the previous frame is kept.
				if(isGrounded || onPlatform){
					activeMoveSpeed = 0;
				}
			}
			else if(onPlatform){
				activeMoveSpeed = moveSpeed * onPlatformSpeedModifier;
			}
			else if(isGrounded){
				// Being grounded while still falling faster than 1 unit per second gives a 20%
				// boost, e.g. moveSpeed 5 becomes 6.
				if(myRigidBody.velocity.y < -1){
					activeMoveSpeed = moveSpeed * 1.2f;
				}
				else{
					activeMoveSpeed = moveSpeed;
				}
			}
			else{
				activeMoveSpeed = moveSpeed;
			}

			// Left is checked first, so holding both directions moves left; with neither held,
			// horizontal velocity is zeroed and vertical velocity is kept.
			if(playerActions.Left.IsPressed){
				myRigidBody.velocity = new Vector3(-activeMoveSpeed, myRigidBody.velocity.y, 0f);
			} else if(playerActions.Right.IsPressed){
				myRigidBody.velocity = new Vector3(activeMoveSpeed, myRigidBody.velocity.y, 0f);
			} else {
				myRigidBody.velocity = new Vector3(0, myRigidBody.velocity.y, 0f);
			}
		

			if(playerActions.Jump.WasPressed){
				Jump();
			}
		}
		// The 0.5 dead zone keeps the last facing while the player is nearly still; flipping
		// localScale.x also mirrors any child objects.
		if(myRigidBody.velocity.x > 0.5f){
			transform.localScale = new Vector3(1f, 1f, 1f);
		} else if (myRigidBody.velocity.x < -0.5f){
			transform.localScale = new Vector3(-1f, 1f, 1f);
		}

		// The stomp box is enabled only while moving downward, so only a falling player can stomp.
		if (myRigidBody.velocity.y < 0){
			stompBox.SetActive(true);
		}
		else{
			stompBox.SetActive(false);
		}
		myAnimator.SetFloat("Speed", Mathf.Abs(myRigidBody.velocity.x));
		myAnimator.SetBool("Grounded", isGrounded);
		myAnimator.SetFloat("FallSpeed", myRigidBody.velocity.y);


		//Visual Effects

		if(flashActive){
			// flashCounter counts down from flashLength through bands; with flashLength 0.3: above
			// 0.198 invisible, above 0.15 green and blue at 0 with alpha 0.8, above 0.075 alpha
			// 0.2, above 0 invisible, then white again with the counter restarted, repeating until
			// ResetInvincible clears flashActive.
			if(flashCounter > flashLength * 0.66f){
				playerSprite.color = new Color(playerSprite.color.r, playerSprite.color.g, playerSprite.color.b, 0f);
			}
			else if(flashCounter > flashLength * 0.5f){
				playerSprite.color = new Color(playerSprite.color.r, 0f, 0f, 0.8f);
			}
			else if(flashCounter > flashLength * 0.25f){
				playerSprite.color = new Color(playerSprite.color.r, 0.8f, 0.8f, 0.2f);
			}
			else if(flashCounter > flashLength * 0f){
				playerSprite.color = new Color(playerSprite.color.r, playerSprite.color.g, playerSprite.color.b, 0f);
			}
			else{
				playerSprite.color = new Color(1f, 1f, 1f, 1f);
				flashCounter = flashLength;
			}
			flashCounter -= Time.deltaTime;
		}
	}

	public void Fire(){
		// Fire runs every frame the button is held; timeStamp limits it to one volley per
		// waitBetweenShots[activeWeapon] seconds.
		if(Time.time >= timeStamp)
        {            
            myAnimator.SetTrigger("Shoot");
			// activeWeapon must be a valid index into bullet, numberOfBullets and
			// waitBetweenShots; every bullet in a volley spawns at the same point and rotation.
			for(int i = 0; i < numberOfBullets[activeWeapon]; i ++){
				Instantiate(bullet[activeWeapon], firePoint.transform.position, firePoint.transform.rotation);
			}
			
			
            timeStamp = Time.time + waitBetweenShots[activeWeapon];
        }
	}

	public void Jump(){
		// Only isGrounded allows a jump, and vertical velocity is set to jumpForce rather than
		// added, so earlier vertical speed does not change jump height.
		if (isGrounded){
			myRigidBody.velocity = new Vector3(myRigidBody.velocity.x, jumpForce, 0f);
			jump.Play();
		}
	}

	public void KnockBack(){
		// Horizontal velocity is kept and vertical velocity is replaced by knockBackForce.
		myRigidBody.velocity = new Vector3(myRigidBody.velocity.x, knockBackForce, 0f);
		invincible = true;
		flashCounter = flashLength;
		flashActive = true;
		StartCoroutine(ResetInvincible());
	}

	public IEnumerator ResetInvincible(){
		yield return new WaitForSeconds(invincibleDuration);
		flashActive = false;
		playerSprite.color = new Color(1f, 1f, 1f, 1f);
		
		// Invincibility lasts 0.2 seconds longer than the visible flashing.
		yield return new WaitForSeconds(0.2f);
		invincible = false;
	}

	public void Fart(){
		myAnimator.SetTrigger("Fart");
		theLevelManager.HealthUpSound();
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Checkpoint"){
			// The respawn point sits 1.5 units left of and above the checkpoint; OnTriggerStay2D
			// keeps setting it while the player stays inside.
			respawnPosition = new Vector3(other.gameObject.transform.position.x - 1.5f, other.gameObject.transform.position.y + 1.5f, 0f);
		}
		if(other.tag == "Water"){
			Instantiate(splashParticle, transform.position, transform.rotation);
		}
		// isRespawning stops repeated kill-plane entries from starting a second respawn while it
		// is set.
		if(other.tag == "KillPlane" && !isRespawning){
			isRespawning = true;
			Instantiate(deadStompParticle, transform.position, transform.rotation);
			// Flashing is stopped and the sprite reset to opaque white, so the player does not
			// respawn transparent.
			flashActive = false;
			playerSprite.color = new Color(1f, 1f, 1f, 1f);
			theLevelManager.Respawn();
			theLevelManager.killPlaneDeathSound.Play();
		}

		if(other.tag == "Wall"){
			isGrounded = false;
		}

	}

	private void OnTriggerStay2D(Collider2D other) {
		if(other.tag == "Checkpoint"){
			respawnPosition = new Vector3(other.gameObject.transform.position.x - 1.5f, other.gameObject.transform.position.y + 1.5f, 0f);
		}
	}

	private void OnCollisionEnter2D(Collision2D other) {
		if(other.gameObject.tag == "MovingPlatform"){
			// Parenting to the platform makes the player ride along with it until
			// OnCollisionExit2D unparents it.
			transform.parent = other.transform;
			onPlatform = true;

		}

		if(other.gameObject.tag == "Ground"){
			// Touching Ground ends a canon launch and gives movement back.
			if(canonFiring){
				canonFiring = false;
				canMove = true;
			}
		}
		
	}

	private void OnCollisionExit2D(Collision2D other) {
		if(other.gameObject.tag == "MovingPlatform"){
			transform.parent = null;
			onPlatform = false;
		}
	}

	public void UpdateWeapon(int Weapon){
		activeWeapon = Weapon;
		pickUpWeaponSound.Play();
		PlayerPrefs.SetInt("Weapon", Weapon);
		// Weapon 4 shows the Poulet text on first pickup, since GetInt returns 0 when PouletText
		// is unset; afterwards the integer Random.Range(0, 20) excludes 20, giving a 1 in 20
		// chance per pickup.
		if(activeWeapon == 4){

			if(PlayerPrefs.GetInt("PouletText") == 0){
				theLevelManager.SetPouletText();
				PlayerPrefs.SetInt("PouletText", 1);

			}
			else{
				int textToPrintIn = Random.Range(0, 20);
				if(textToPrintIn == 0){
					theLevelManager.SetPouletText();
				}
			}
		}
	}


	public void SpawnDeadSigi(){
		Instantiate(deadSigi, transform.position, transform.rotation);
		Instantiate(deadStompParticle, transform.position, transform.rotation);
	}

	public void DestroyActions(){
		// Releases the action set created in Start.
		playerActions.Destroy();
	}
}
