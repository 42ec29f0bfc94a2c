/*
 * Runs the boss intro when the player enters the trigger. It stops the player, moves the camera
 * ahead, sets the respawn point, and shows a rewarded video ad if one is ready. A finished or
 * failed ad, or no ad at all, leads to TurnOffCutscene, while a skipped ad loads LevelSelect.
 * TurnOffCutscene closes off the left side, shows three lines of speech, gives back control,
 * switches to the boss music and starts the boss running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class BossCutScene : MonoBehaviour {


    public GameObject leftBounds;

    private CameraController theCamera;
    private PlayerController thePlayer;
    private LevelManager theLevelManager;
    private JeanController theBoss;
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
        theBoss = FindObjectOfType<JeanController>();

        if (FindObjectOfType<MusicController>() != null)
        {
            theMusicController = FindObjectOfType<MusicController>();
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            theCamera.UpdateFollowAhead(cutsceneFollowAhead, cutsceneSmoothing);
            thePlayer.canMove = false;
            thePlayer.myRigidBody.velocity = Vector3.zero;
            thePlayer.respawnPosition = respawnPosition.position;

            if (Advertisement.IsReady())
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleAdResult;
                // Level music is paused only when an ad is shown, but TurnOffCutscene unpauses it
                // on both paths.
                Advertisement.Show("rewardedVideo", options);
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

	/// <summary>
	/// Finished and Failed both continue the cutscene, so a failed ad still lets the player
	/// through. Only Skipped sends the player to the LevelSelect scene.
	/// </summary>
	private void HandleAdResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
                StartCoroutine(TurnOffCutscene());
                break;
            case ShowResult.Failed:
                StartCoroutine(TurnOffCutscene());
                break;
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

        leftBounds.SetActive(true);
        yield return new WaitForSeconds(2f);

        // Each speech array is indexed by activeLanguage, so every array needs an entry for each
        // language index in use. The lines appear three seconds apart, after a two-second pause.
        theLevelManager.textToDisplay = firstTextToDisplay[theLevelManager.activeLanguage];
        theLevelManager.UpdateSpeechText();
        yield return new WaitForSeconds(3f);

        theLevelManager.textToDisplay = secondTextToDisplay[theLevelManager.activeLanguage];
        theLevelManager.UpdateSpeechText();
        yield return new WaitForSeconds(3f);

        theLevelManager.textToDisplay = thirdTextToDisplay[theLevelManager.activeLanguage];
        theLevelManager.UpdateSpeechText();
        yield return new WaitForSeconds(3f);

        // The camera goes back to a follow-ahead and smoothing of 1. The player is given a
        // horizontal velocity of activeMoveSpeed, and the current vertical velocity is kept.
        theCamera.UpdateFollowAhead(1f, 1f);
        theCamera.initialSmoothing = 1f;
        thePlayer.canMove = true;
        thePlayer.myRigidBody.velocity = new Vector3(thePlayer.activeMoveSpeed, thePlayer.myRigidBody.velocity.y, 0f);

        theLevelManager.coinSound.Play();

        if (theMusicController != null)
        {
            theMusicController.StopLevelMusic();
            theMusicController.SwitchMusics();
            theMusicController.SetVolumeHigh();
            theMusicController.PlayLevelMusic();
        }

        bossUI.SetActive(true);
        theBoss.isAlive = true;

        theBoss.myAnimator.SetBool("Run", true);

        // Removing this trigger object keeps the cutscene from running a second time.
        Destroy(gameObject);
    }


}
