/*
 * Plays the end-of-level sequence when the player touches this trigger. It freezes the player,
 * closes the sign, shakes the camera, plays the stinger and fireworks, then makes the player dance
 * and fart. After waitToMove, Update pushes the player right every frame and the level is marked
 * complete. After waitToLoad, LevelEndSettings saves progress and loads the next scene. The whole
 * sequence lasts 0.6 s + waitToFart + waitToMove + waitToLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelEnd : MonoBehaviour {

	private PlayerController thePlayer;
	private PauseScreen thePauseScreen;
	private CameraController theCamera;
	private LevelManager theLevelManager;

	public float waitToMove;
	private bool movePlayer;

	public float waitToFart;
	public float waitToLoad;

	public Animator signAnim;
	public Animator chimneyAnim;
	public GameObject chimneySmoke;

	public GameObject chipVanParticle;
	public AudioSource signSound;
	public AudioSource blingSound;
	public Transform fireWorksSource;

	private MusicController theMusicController;
	private ShakeCameraController cameraShaker;

	// Use this for initialization
	void Start () {
		thePlayer = FindObjectOfType<PlayerController> ();
		thePauseScreen = FindObjectOfType<PauseScreen> ();
		theCamera = FindObjectOfType<CameraController> ();
		theLevelManager = FindObjectOfType<LevelManager> ();

		cameraShaker = GetComponent<ShakeCameraController> ();

		if (FindObjectOfType<MusicController>() != null) {
			theMusicController = FindObjectOfType<MusicController> ();
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (movePlayer) {
			// Overrides the player's velocity every frame once set, forcing vertical speed to 0
			// during the walk-out.
			thePlayer.myRigidBody.velocity = new Vector3 (thePlayer.moveSpeed, 0f, 0f);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		
		if (other.tag == "Player" ){
			StartCoroutine (LevelEndCo ());
		}
	}

	public IEnumerator LevelEndCo() {
		thePlayer.canMove = false;
		theCamera.followTarget = false;

		thePlayer.invincible = true;
		thePlayer.myRigidBody.velocity = Vector3.zero;

		signAnim.SetTrigger ("CloseSign");
		chimneyAnim.SetTrigger ("Shake");
		signSound.Play ();

		yield return new WaitForSeconds (0.5f);
		Instantiate (chipVanParticle, fireWorksSource.position, fireWorksSource.rotation);
		cameraShaker.ShakeCamera ();

		if (theMusicController != null) {
			theMusicController.PlayStingerMusic ();
			theMusicController.StopLevelMusic ();
		}

		blingSound.Play ();

		yield return new WaitForSeconds (0.1f);
		thePlayer.myAnimator.SetBool ("Dance", true);

		// With waitToFart = 1, for example, the dance runs from 0.6 s to 1.6 s after the trigger.
		yield return new WaitForSeconds (waitToFart);
		thePlayer.myAnimator.SetBool ("Dance", false);

		thePlayer.Fart ();

		yield return new WaitForSeconds(waitToMove);
		movePlayer = true;
		theLevelManager.LevelCompleted ();

		yield return new WaitForSeconds (waitToLoad);
		thePlayer.DestroyActions ();
		thePauseScreen.DestroyActions ();
		// Needs a LevelEndSettings on this same object; otherwise GetComponent returns null and
		// this call throws.
		GetComponent<LevelEndSettings> ().EndLevel ();

	}
}
