/*
 * Sends the player from a numbered level to its bonus scene when they touch this trigger. The
 * bonus scene name is built at start from the digits in the active scene name. On entry the player
 * is frozen, and the level's coins, lives, day time and scene name are saved to PlayerPrefs. The
 * level is then marked completed, and the bonus scene loads after waitToLoad seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BonusLevelEnter : MonoBehaviour
{
	private string levelToLoad;
	private PlayerController thePlayer;
	private CameraController theCamera;
	private LevelManager theLevelManager;
	private MusicController theMusicController;
	public float waitToLoad;

	// Use this for initialization
	void Start()
	{
		thePlayer = FindObjectOfType<PlayerController>();
		theCamera = FindObjectOfType<CameraController>();
		theLevelManager = FindObjectOfType<LevelManager>();

		string currentscene = SceneManager.GetActiveScene().name;
		// Every non-digit character is removed, so "Level12" gives "12" and then "Level12Bonus".
		// Digits from different parts of the name are joined together.
		string num = Regex.Replace(currentscene, "[^0-9]", string.Empty);
		int levelnum = int.Parse(num);
		levelToLoad = "Level" + levelnum + "Bonus";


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
		PlayerPrefs.SetInt("CurrentDaytime", theLevelManager.dayTime);
		// BonusLevelExit reads this key to load this level again when the bonus ends.
		PlayerPrefs.SetString("CurrentLevel", SceneManager.GetActiveScene().name);

		theLevelManager.LevelCompleted();
		yield return new WaitForSeconds(waitToLoad);

		Debug.Log("Loading " + levelToLoad);
		SceneManager.LoadScene(levelToLoad);
	}
}
