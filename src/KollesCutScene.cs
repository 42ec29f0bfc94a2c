/*
 * Starts the boss fight once the player walks into this trigger. It stops the player and shows a
 * rewarded ad if one is ready, pausing the music while it plays. After the ad, or at once if none
 * is ready, TurnOffCutscene shows three speech lines at 2, 5 and 8 s. At 11 s it restores the
 * camera and player, switches the music, shows the boss UI, marks the boss alive and destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class KollesCutScene : MonoBehaviour {

	private CameraController theCamera;
	private PlayerController thePlayer;
	private LevelManager theLevelManager;
	private KollesController theBoss;

	public GameObject bossUI;

	public float cutsceneFollowAhead;
	public float cutsceneSmoothing;
	public float cutsceneDuration;

	public string[] firstTextToDisplay;
	public string[] secondTextToDisplay;
	public string[] thirdTextToDisplay;
	public string[] fourthTextToDisplay;

	private MusicController theMusicController;

	// Use this for initialization
	void Start () {
		theCamera = FindObjectOfType<CameraController> ();
		thePlayer = FindObjectOfType<PlayerController> ();
		theLevelManager = FindObjectOfType<LevelManager> ();
		theBoss = FindObjectOfType<KollesController> ();

		if (FindObjectOfType<MusicController>() != null) {
			theMusicController = FindObjectOfType<MusicController> ();
		}
	}



	void OnTriggerEnter2D(Collider2D other){

		if (other.tag == "Player") {
			//Stop movement
			thePlayer.canMove = false;
			thePlayer.myRigidBody.velocity = Vector3.zero;

			// If no ad is ready, the cutscene runs at once.
			if (Advertisement.IsReady ()) {
				Advertisement.Show ("rewardedVideo", new ShowOptions(){resultCallback = HandleAdResult});
				if (theMusicController != null) {
					theMusicController.PauseLevelMusic();
				}
			} else {
				StartCoroutine (TurnOffCutscene ());
			}
		}

	}

	/// <summary>
	/// Finished and Skipped both carry on with the cutscene. Failed leaves for LevelSelect without
	/// unpausing the music.
	/// </summary>
	void HandleAdResult(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			StartCoroutine (TurnOffCutscene ());
			break;
		case ShowResult.Skipped:
			StartCoroutine (TurnOffCutscene ());
			break;
		case ShowResult.Failed:
			SceneManager.LoadScene ("LevelSelect");
			break;
		}
	}

	IEnumerator TurnOffCutscene() {

		theLevelManager.coinSound.Play ();
		if (theMusicController != null) {
			theMusicController.UnPauseLevelMusic ();
		}

		yield return new WaitForSeconds (2f);
		// Each speech array is indexed by activeLanguage, so it needs an entry for every language
		// index in use (0–3 are saved by the language screen).
		theLevelManager.textToDisplay = firstTextToDisplay[theLevelManager.activeLanguage];
		theLevelManager.UpdateSpeechText ();

		yield return new WaitForSeconds (3f);
		theLevelManager.textToDisplay = secondTextToDisplay[theLevelManager.activeLanguage];
		theLevelManager.UpdateSpeechText ();

		yield return new WaitForSeconds (3f);
		theLevelManager.textToDisplay = thirdTextToDisplay[theLevelManager.activeLanguage];
		theLevelManager.UpdateSpeechText ();

		yield return new WaitForSeconds (3f);
		theCamera.leaveSpaceOnRight = true;
		theCamera.UpdateFollowAhead (6f, 0.8f);

		theCamera.initialSmoothing = 2f;
		thePlayer.canMove = true;
		// Gives the player full forward speed immediately instead of letting them start again from
		// rest.
		thePlayer.myRigidBody.velocity = new Vector3 (thePlayer.activeMoveSpeed, thePlayer.myRigidBody.velocity.y, 0f);

		if (theMusicController != null) {
			theMusicController.StopLevelMusic ();
			theMusicController.SwitchMusics ();
			theMusicController.SetVolumeHigh ();
			theMusicController.PlayLevelMusic ();
		}

		bossUI.SetActive(true);

		// This is what starts the boss's Update loop and lets it take hits.
		theBoss.isAlive = true;

		Destroy (this.gameObject);
	}


}
