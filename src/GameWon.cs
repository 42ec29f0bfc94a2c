/*
 * Runs the end-of-game screen. Awake builds four-language labels picked by the saved Language
 * preference, and Start fills the UI, sets the GameOver preference to 1 and runs the percentage
 * calculation. BackToMainMenu plays a click, fades to black and loads MainMenu one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameWon : MonoBehaviour {
	public GameObject blackPanel;
	public Animator blackPanelFade;
	private AudioSource buttonSelect;
	private CalculateGamePercentage theGameStats;
	private int activeLanguage;
	private string[] scoreText;
	public Text scoreTextUI;
	private string[] mainMenuText;
	public Text buttonText;

	/// <summary>
	/// The label arrays are filled in Awake, so Start can read them.
	/// </summary>
	void Awake()
	{
		// Values outside 0–3 would index past the four-entry label arrays in Start. A missing key
		// reads as 0, the first label.
		activeLanguage = PlayerPrefs.GetInt("Language");
		scoreText = new string[4];
		scoreText[0] = "Your final score is";
		scoreText[1] = "Ton score est de";
		scoreText[2] = "Dein Score ist";
		scoreText[3] = "Däi Score ass";
		mainMenuText = new string[4];
		mainMenuText[0] = "Main Menu";
		mainMenuText[1] = "Menu principal";
		mainMenuText[2] = "Hauptmenü";
		mainMenuText[3] = "Haaptmenü";
	}

	// Use this for initialization
	void Start () {
		scoreTextUI.text = scoreText[activeLanguage];
		buttonText.text = mainMenuText[activeLanguage];
		buttonSelect = GetComponent<AudioSource>();
		// Must sit on the same object, because EndOfGame calls it right away.
		theGameStats = GetComponent<CalculateGamePercentage>();

		PlayerPrefs.SetInt("GameOver", 1);
		EndOfGame();

	}

	// Update is called once per frame
	void Update () {
		
	}

	void EndOfGame()
	{
		theGameStats.CalculatePercentage();
	}

	public void BackToMainMenu()
	{
		StartCoroutine(LoadMainMenuCo());
	}

	IEnumerator LoadMainMenuCo()
	{
		buttonSelect.Play();
		blackPanel.SetActive(true);
		blackPanelFade.SetTrigger("Fade");
		yield return new WaitForSeconds(1.0f);
		SceneManager.LoadScene("MainMenu");
	}
}
