/*
 * Runs the in-level pause menu. Start translates the labels using the level manager's language
 * index and enables the level select button only after the first level is done. Update toggles
 * pause on the Pause action. The buttons either resume, or reset the time scale and call the level
 * manager's LevelCompleted before loading another scene. Pausing saves lives, and time stops
 * through a coroutine. The music controller is optional and is skipped when absent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class PauseScreen : MonoBehaviour {
	public string levelSelect, mainMenu;

	//For ingame controllers
	private PlayerActions playerActions;

	public EventSystem theEventSystem;

	public GameObject resumeButton;

	private LevelManager theLevelManager;
	private PlayerController thePlayer;

	public GameObject thePauseScreen;

	//Germanize!
	public Text baselineTextHolder;
	/// <summary>
	/// Four-entry tables in the order English, French, German, Luxembourgish, indexed by
	/// activeLanguage.
	/// </summary>
	private string[] baselineTexts;

	public Button continueButton;
	private string[] continueButtonTexts;

	public Button levelsButton;
	private string[] levelsButtonTexts;

	public Button quitButton;
	private string[] quitButtonTexts;

	public Text warningTextHolder;
	private string[] warningTexts;

	private int activeLanguage;

	//Music
	private MusicController theMusicController;

	void Awake() {
		//Texts
		baselineTexts = new string[4];
		continueButtonTexts = new string[4];
		levelsButtonTexts = new string[4];
		quitButtonTexts = new string[4];
		warningTexts = new string[4];

		SetTexts();
	}

	void Start () {
		//Controls
		playerActions = new PlayerActions();
		// Pause is bound to Escape on the keyboard and to the Command control on pads. The action
		// set lives until DestroyActions is called.
		playerActions.Pause.AddDefaultBinding( InControl.Key.Escape );
		playerActions.Pause.AddDefaultBinding( InControl.InputControlType.Command );

		//Scripts
		theLevelManager = FindObjectOfType<LevelManager> ();

		activeLanguage = theLevelManager.activeLanguage;

		thePlayer = FindObjectOfType<PlayerController> ();
	
		//Button insensibility
		if (PlayerPrefs.HasKey("Level0Done") && PlayerPrefs.GetInt("Level0Done") == 1) {
			// This only enables the button; whether it starts disabled depends on the scene.
			// Inside LevelSelect it is disabled again below regardless.
			levelsButton.interactable = true;
		}
		levelsButton.GetComponentInChildren<Text>().text = levelsButtonTexts[activeLanguage];

		//Germanization
		baselineTextHolder.text = baselineTexts[activeLanguage];
		continueButton.GetComponentInChildren<Text>().text = continueButtonTexts[activeLanguage];
		quitButton.GetComponentInChildren<Text>().text = quitButtonTexts[activeLanguage];
		warningTextHolder.text = warningTexts[activeLanguage];

		// Checked after the Level0Done test, so in the LevelSelect scene this wins over it.
		if (SceneManager.GetActiveScene().name == "LevelSelect") {
			levelsButton.interactable = false;
		}

		//Music
		if (FindObjectOfType<MusicController>() != null) { theMusicController = FindObjectOfType<MusicController>(); }
	}
	
	void Update () {
		// Pause toggles only while the player can move. A zero timeScale is what marks the game as
		// paused, so a press in the frame before the coroutine sets it calls PauseGame again.
		if (thePlayer != null && thePlayer.canMove && playerActions.Pause.WasPressed) {
			if (Time.timeScale == 0) {
				ResumeGame();
			} else {
				PauseGame();
			}
		}
	}

	/// <summary>
	/// Saves the current lives under Lives, zeroes the player's velocity and pauses the music. Time
	/// itself stops one frame later, in HighlightResumeButton.
	/// </summary>
	public void PauseGame() {
		//Lives for levelselect
		PlayerPrefs.SetInt("Lives", theLevelManager.currentLives);

		StartCoroutine(HighlightResumeButton());
		thePauseScreen.SetActive(true);
		thePlayer.myRigidBody.velocity = Vector3.zero;

		//Music
		if (theMusicController != null) { theMusicController.PauseLevelMusic(); }
	}
	
	public void ResumeGame() {
		Time.timeScale = 1f;
		thePauseScreen.SetActive(false);

		//Music
		if (theMusicController != null) { theMusicController.UnPauseLevelMusic(); }
	}

	/// <summary>
	/// Unpauses first, then calls LevelCompleted on the level manager and hides the panel before
	/// loading the level select scene.
	/// </summary>
	public void LevelSelect() {
		Time.timeScale = 1f; //Otherwise pause in dontdestroyonload

		theLevelManager.LevelCompleted();
		thePauseScreen.SetActive(false);

		SceneManager.LoadScene(levelSelect);
	}

	public void QuitToMainMenu() {
		Time.timeScale = 1f; //Otherwise pause in dontdestroyonload

		theLevelManager.LevelCompleted();

		SceneManager.LoadScene(mainMenu);
	}

	/// <summary>
	/// Clearing the selection and waiting one frame before reselecting makes the event system
	/// highlight the first selected object again. timeScale drops to 0 only after that; yield
	/// return null still resumes at a zero timeScale because it waits on frames, not on time.
	/// </summary>
	IEnumerator HighlightResumeButton() {
		theEventSystem.SetSelectedGameObject(null);
		yield return null;
		theEventSystem.SetSelectedGameObject(theEventSystem.firstSelectedGameObject);

		//Timescale
		Time.timeScale = 0f;
	}

	//DestroyActions
	public void DestroyActions() {
		// Releases the action set created in Start.
		playerActions.Destroy();
	}

	void SetTexts() {
		baselineTexts[0] = "Thanks for the break,\nI'm totally knackered!";
		baselineTexts[1] = "Merci pour la pause,\nje suis à bout!";
		baselineTexts[2] = "Danke für die Pause,\nich bin wie gerädert!";
		baselineTexts[3] = "Merci fir d'Paus,\nech sinn total um Ënn!";

		continueButtonTexts[0] = "Continue";
		continueButtonTexts[1] = "Continuer";
		continueButtonTexts[2] = "Weiterspielen";
		continueButtonTexts[3] = "Weiderspillen";

		levelsButtonTexts[0] = "Select level *";
		levelsButtonTexts[1] = "Niveaux *";
		levelsButtonTexts[2] = "Levelauswahl *";
		levelsButtonTexts[3] = "Levelauswiel *";

		quitButtonTexts[0] = "Main menu *";
		quitButtonTexts[1] = "Menu principal *";
		quitButtonTexts[2] = "Hauptmenü *";
		quitButtonTexts[3] = "Haaptmenü *";

		warningTexts[0] = "* The current level will not be saved.";
		warningTexts[1] = "* Le niveau actuel ne sera pas enregistré.";
		warningTexts[2] = "* Der aktuelle Level wird nicht gespeichert.";
		warningTexts[3] = "* Den aktuelle Level gëtt net gespäichert.";
	}
}
