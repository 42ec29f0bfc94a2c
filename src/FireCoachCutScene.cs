/*
 * Starts the boss fight once the player enters this trigger. The player is frozen and given a new
 * respawn point, and a rewarded ad is shown if one is ready, with the level music paused. A
 * finished or failed ad, or no ad at all, leads to TurnOffCutscene; a skipped ad sends the player
 * back to LevelSelect. TurnOffCutscene shows three localized lines three seconds apart, restores
 * the camera and player control, switches the music, shows the boss UI, wakes the boss in reverse
 * and then destroys this trigger so it cannot run again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class FireCoachCutScene : MonoBehaviour {
	private CameraController theCamera;
	private PlayerController thePlayer;
	private LevelManager theLevelManager;
	private FireCoachController theBoss;
	public GameObject bossUI;
	public float cutsceneFollowAhead;
	public float cutsceneSmoothing;
	public float cutsceneDuration;
	public string[] firstTextToDisplay;
	public string[] secondTextToDisplay;
	public string[] thirdTextToDisplay;
	public string[] fourthTextToDisplay;
	public Transform respawnPosition;
	private MusicController theMusicController;

	// Use this for initialization
	void Start () {
		theCamera = FindObjectOfType<CameraController>();
		thePlayer = FindObjectOfType<PlayerController>();
		theLevelManager = FindObjectOfType<LevelManager>();
		theBoss = FindObjectOfType<FireCoachController>();
		if (FindObjectOfType<MusicController>() != null)
		{
			theMusicController = FindObjectOfType<MusicController>();
		}
	}
	
	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			thePlayer.canMove = false;
			thePlayer.myRigidBody.velocity = Vector3.zero;
			thePlayer.respawnPosition = respawnPosition.position;
			// When no ad is ready, the music is never paused, yet TurnOffCutscene still calls
			// UnPauseLevelMusic.
			if (Advertisement.IsReady())
			{
				Advertisement.Show ("rewardedVideo", new ShowOptions() {resultCallback = HandleAdResult});
				if (theMusicController != null)
				{
					theMusicController.PauseLevelMusic();
				}
			}
			else
			{
				StartCoroutine(TurnOffCutscene());
			}
		}
	}

	void HandleAdResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			StartCoroutine(TurnOffCutscene());
			break;

		case ShowResult.Failed:
			StartCoroutine(TurnOffCutscene());
			break;

		// Skipping the ad leaves the level entirely instead of starting the fight.
		case ShowResult.Skipped:
			SceneManager.LoadScene("LevelSelect");
			break;
		}
	}

	IEnumerator TurnOffCutscene()
	{
		theLevelManager.coinSound.Play();
		if (theMusicController != null)
		{
			theMusicController.UnPauseLevelMusic();
		}
		yield return new WaitForSeconds(2.0f);
		// Each text array is indexed by activeLanguage, so it needs an entry for every language
		// the LevelManager can select.
		theLevelManager.textToDisplay = firstTextToDisplay[theLevelManager.activeLanguage];
		theLevelManager.UpdateSpeechText();
		yield return new WaitForSeconds(3.0f);
		theLevelManager.textToDisplay = secondTextToDisplay[theLevelManager.activeLanguage];
		theLevelManager.UpdateSpeechText();
		yield return new WaitForSeconds(3.0f);
		theLevelManager.textToDisplay = thirdTextToDisplay[theLevelManager.activeLanguage];
		theLevelManager.UpdateSpeechText();
		yield return new WaitForSeconds(3.0f);
		theCamera.leaveSpaceOnRight = true;
		theCamera.UpdateFollowAhead(theCamera.initialFollowAhead, theCamera.initialSmoothing);
		thePlayer.canMove = true;
		// Gives the released player an immediate push at their active speed instead of starting
		// from rest.
		thePlayer.myRigidBody.velocity = new Vector3(thePlayer.activeMoveSpeed, thePlayer.myRigidBody.velocity.y, 0f);
		if (theMusicController != null)
		{
			theMusicController.StopLevelMusic();
			theMusicController.SwitchMusics();
			theMusicController.SetVolumeHigh();
			theMusicController.PlayLevelMusic();
		}
		bossUI.SetActive(true);
		// FireCoachController stays idle until isAlive is set. Setting reversing makes its Update
		// begin the first back-and-forth cycle.
		theBoss.isAlive = true;
		theBoss.reversing = true;
		Destroy(gameObject);
	}
}
