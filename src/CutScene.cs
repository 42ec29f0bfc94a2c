/*
 * Runs a scripted scene when the player enters its trigger. The camera is reframed and the player
 * is frozen, then a timed coroutine shows speech lines in the active language, switches music,
 * makes the player fart and sets melusina diving. At the end it restores the camera and control,
 * reveals a hidden platform and removes itself. The text arrays are indexed by
 * LevelManager.activeLanguage, so each needs an entry for every language index. Start caches every
 * reference the coroutine uses, so the trigger must not fire before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutScene : MonoBehaviour {

	private CameraController theCamera;
	private PlayerController thePlayer;
	private LevelManager theLevelManager;
	private AudioSource fartSound;
	private MelusinaController melusina;

	public float cutsceneFollowAhead;
	public float cutsceneSmoothing;

	public float cutsceneDuration;

	public string[] firstTextToDisplay;
	public string[] secondTextToDisplay;
	public string[] thirdTextToDisplay;
	public string[] fourthTextToDisplay;

	public GameObject platform;

	//public music controller 
	private MusicController theMusicController;

	void Start () {
		theCamera = FindObjectOfType<CameraController> ();
		thePlayer = FindObjectOfType<PlayerController> ();
		theLevelManager = FindObjectOfType<LevelManager> ();
		melusina = FindObjectOfType<MelusinaController> ();
		fartSound = GetComponent<AudioSource> ();
		// The platform stays hidden until the scene finishes.
		platform.SetActive (false);

		// Music is optional, and every later use checks theMusicController for null.
		if (FindObjectOfType<MusicController> () != null) {
			theMusicController = FindObjectOfType<MusicController> ();
		}
	}
	
	
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other) {

		if (other.tag == "Player") {
			theCamera.UpdateFollowAhead (cutsceneFollowAhead, cutsceneSmoothing);
			thePlayer.canMove = false;
			// Zeroing velocity keeps the player from sliding on while movement is disabled.
			thePlayer.myRigidBody.velocity = Vector3.zero;
			StartCoroutine (TurnOffCutscene ());
		}
	}

	IEnumerator TurnOffCutscene () {

		theLevelManager.coinSound.Play ();

		if (theMusicController != null) {
		}

		yield return new WaitForSeconds (2f);

		theLevelManager.textToDisplay = firstTextToDisplay [theLevelManager.activeLanguage];
		theLevelManager.UpdateSpeechText ();

		yield return new WaitForSeconds (3f);

		theLevelManager.textToDisplay = secondTextToDisplay [theLevelManager.activeLanguage];
		theLevelManager.UpdateSpeechText ();

		yield return new WaitForSeconds (3f);

		if (theMusicController != null) {
			theMusicController.StopLevelMusic ();
			theMusicController.SwitchMusics ();
		}

		thePlayer.Fart ();
		fartSound.Play ();

		yield return new WaitForSeconds (0.1f);

		melusina.isDiving = true;

		yield return new WaitForSeconds (1f);

		melusina.GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds (2.5f);

		theLevelManager.textToDisplay = thirdTextToDisplay [theLevelManager.activeLanguage];
		theLevelManager.UpdateSpeechText ();


		// Puts the camera back to the framing it stored at startup.
		theCamera.UpdateFollowAhead (theCamera.initialFollowAhead, theCamera.initialSmoothing);
		thePlayer.canMove = true;

		if (theMusicController != null) {
			theMusicController.SetVolumeHigh ();
			theMusicController.PlayLevelMusic ();
		}

		platform.SetActive (true);

		// Removing the trigger object keeps the scene from running again.
		Destroy (gameObject);
	}
}
