/*
 * Handles the end of a bonus level. On wake it shows the bonus backgrounds and hides the normal
 * ones. When the player touches the trigger, it freezes them, saves coins, lives, a from-bonus
 * flag and addBonusLife to PlayerPrefs, and marks the level completed. After one second it reloads
 * the scene stored under "CurrentLevel", which BonusLevelEnter saved on the way in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BonusLevelExit : MonoBehaviour
{
	private PlayerController thePlayer;
	private CameraController theCamera;
	private LevelManager theLevelManager;
	private MusicController theMusicController;

	public GameObject farBG;
	public GameObject middleBG;
	public GameObject closeBG;
	public GameObject normalBackgroundClouds;
	public GameObject normalBackgroundMiddle;
	public GameObject normalBackgroundClose;

	private float waitToLoad = 1f;

	/// <summary>
	/// The backgrounds are swapped in Awake so the bonus set is already showing before the first
	/// frame is drawn.
	/// </summary>
	private void Awake()
	{
		theLevelManager = FindObjectOfType<LevelManager>();
		farBG.SetActive(true);
		middleBG.SetActive(true);
		closeBG.SetActive(true);
		normalBackgroundClouds.SetActive(false);
		normalBackgroundMiddle.SetActive(false);
		normalBackgroundClose.SetActive(false);
	}
	// Use this for initialization
	void Start()
	{
		thePlayer = FindObjectOfType<PlayerController>();
		theCamera = FindObjectOfType<CameraController>();

		if (FindObjectOfType<MusicController>() != null)
		{
			theMusicController = FindObjectOfType<MusicController>();
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			if (theMusicController != null)
			{
				theMusicController.StopLevelMusic();
			}
			theLevelManager.bonusEnter.Play();
			StartCoroutine(EnterBonusCo());
		}
	}

	public IEnumerator EnterBonusCo()
	{
		thePlayer.invincible = true;
		thePlayer.canMove = false;
		thePlayer.DestroyActions();
		theCamera.followTarget = false;
		thePlayer.myRigidBody.velocity = Vector3.zero;

		PlayerPrefs.SetInt("Coins", theLevelManager.coinCount);
		PlayerPrefs.SetInt("Lives", theLevelManager.currentLives);
		// A value of 1 marks that the next scene is being loaded from a bonus level. Nothing in
		// this class resets it.
		PlayerPrefs.SetInt("FromBonusLevel", 1);
		PlayerPrefs.SetInt("BonusCount", theLevelManager.addBonusLife);

		theLevelManager.LevelCompleted();
		yield return new WaitForSeconds(waitToLoad);

		SceneManager.LoadScene(PlayerPrefs.GetString("CurrentLevel"));
	}
}
