/*
 * Drives the title screen. Awake fills a four-entry text table for each UI label. Start picks one
 * entry from each table by the saved language index and decides whether a saved run can be
 * continued. The button handlers either reset or keep progress in PlayerPrefs before loading a
 * scene. The options panel is shown and hidden through an Animator bool, Controls and Hints fill
 * its text, and the event system selection is moved so a pad or keyboard can navigate. Update
 * scrolls a cloud layer independently of all this.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {
	/// <summary>
	/// Scene names passed to SceneManager.LoadScene, by NewGame and Continue respectively;
	/// startingLives is written to the Lives key on every new game.
	/// </summary>
	public string firstLevelToLoad, levelSelect;
	public int startingLives;

	//Germainize
	public Text baselineTextHolder;
	/// <summary>
	/// Every text table is indexed by activeLanguage in the order English, French, German,
	/// Luxembourgish, so each table must hold exactly four entries.
	/// </summary>
	private string[] baselineTexts;

	public Button startButton;
	private string[] startButtonTexts;

	public Button continueButton;
	private string[] continueButtonTexts;

	public Button optionsButton;

	public Button controlsButton;
	private string[] controlsButtonTexts;

	public Button quitButton;

	public Button hintsButton;
	private string[] hintsButtonTexts;

	public Button languageButton;
	private string[] languageButtonTexts;

	/// <summary>
	/// Read from the Language key in Start. PlayerPrefs.GetInt returns 0 when the key is missing,
	/// so a first launch shows English. A stored value outside 0 to 3 would make every table lookup
	/// throw.
	/// </summary>
	private int activeLanguage;

	//UI
	public EventSystem theEventSystem;

	//Credits
	public Text creditsText;

	//Parallax
	public GameObject clouds;

	//Submenus
	public AudioSource alternativeSound;

	public GameObject settingsPanel;
	public Text settingsText;
	private string[] settingsTextsControls, settingsTextsHints, settingsTextsCredits;

	/// <summary>
	/// Kept as a float, so the reset loop in NewGame compares an int counter with 21f and clears
	/// the bonus keys Level0 to Level20.
	/// </summary>
	private float numberOfLevels = 20f;

	void Awake() {
		// Resets the clock in case the previous scene was left with timeScale at 0.
		Time.timeScale = 1f;

		//Settingsbutton
		baselineTexts = new string[4];
		startButtonTexts = new string[4];
		continueButtonTexts = new string[4];
		controlsButtonTexts = new string[4];
		hintsButtonTexts = new string[4];
		languageButtonTexts = new string[4];

		//Settingspanel
		SetTexts();
		// The settings panel tables are only allocated here; Controls, Hints and Credtis fill them
		// when they run.
		settingsTextsControls = new string[4];
		settingsTextsHints = new string[4];
		settingsTextsCredits = new string[4];
	}

	void Start() {
		//From MainMenu switch (language)
		PlayerPrefs.SetInt("FromMainMenu", 0);

		activeLanguage = PlayerPrefs.GetInt("Language");

		//Continue exists or not
		if (PlayerPrefs.HasKey("Level0Done") && PlayerPrefs.HasKey("GameOver") && PlayerPrefs.GetInt("Level0Done") == 1 && PlayerPrefs.GetInt("GameOver") == 0) {
			// Continue is offered only when both keys exist, the first level is finished and the
			// last run did not end in game over. Otherwise the button keeps whatever active state
			// the scene gives it, and the default selection is unchanged.
			continueButton.gameObject.SetActive(true);
			continueButton.GetComponentInChildren<Text>().text = continueButtonTexts[activeLanguage];
			// Making Continue the first selected object starts pad or keyboard focus on it instead
			// of on the scene's default button.
			theEventSystem.firstSelectedGameObject = continueButton.gameObject;
		}

		//Germanizeare
		baselineTextHolder.text = baselineTexts[activeLanguage];
		// Each label is the first Text found on the button or its children, so every button needs
		// such a Text.
		startButton.GetComponentInChildren<Text>().text = startButtonTexts[activeLanguage];
		controlsButton.GetComponentInChildren<Text>().text = controlsButtonTexts[activeLanguage];
		hintsButton.GetComponentInChildren<Text>().text = hintsButtonTexts[activeLanguage];
		languageButton.GetComponentInChildren<Text>().text = languageButtonTexts[activeLanguage];

		// Credits are filled and shown as soon as the menu starts, not when the options panel
		// opens.
		Credtis();

		// Hidden on every menu start, so QuitGame cannot be reached through this button unless
		// something reactivates it.
		quitButton.gameObject.SetActive(false);
	}
	
	void Update() {
		//Parallax
		clouds.transform.position = new Vector3 (clouds.transform.position.x - 0.4f * Time.deltaTime, clouds.transform.position.y, 0f);
		// Clouds drift left at 0.4 units per second and jump from below x = -15 back to 15, so one
		// full pass takes 30 / 0.4 = 75 seconds. z is forced to 0 each frame.
		if (clouds.transform.position.x < -15f) {
			clouds.transform.position = new Vector3 (15f, clouds.transform.position.y, 0f);
		}
	}

	/// <summary>
	/// Wipes saved progress for a fresh run and then loads the first level. All resets happen
	/// before LoadScene, so the new scene reads the cleared values.
	/// </summary>
	public void NewGame() {
		GetComponent<AudioSource>().Play();
		
		//Howto Information
		PlayerPrefs.SetInt("GameOver", 0);
		// GameOver at 0 and Level0Done at 0 (set below) together mean a later menu start hides
		// Continue until the first level is finished.
		PlayerPrefs.SetInt("HasPlayedBefore", 1);

		//Level and coins
		for (int i = 0; i < 40; i++) {
			// Clears the completion flag and the bonus flag of slots 0 to 39.
			PlayerPrefs.SetInt("Level" + i, 0);
			PlayerPrefs.SetInt("Level" + i + "SigiBonus", 0);
		}

		PlayerPrefs.SetInt("Coins", 0);

		//Lives
		PlayerPrefs.SetInt("Lives", startingLives);
		
		//Weapon
		PlayerPrefs.SetInt("Weapon", 0);
		
		//OpenLevel
		PlayerPrefs.SetInt("BonusCount", 0);
		
		//Sigis
		for (int i = 0; i < 4; i++) {
			// Clears Sigi0 to Sigi3; Continue clears the same four keys.
			PlayerPrefs.SetInt("Sigi" + i, 0);
		}

		//Level0Done
		PlayerPrefs.SetInt("PouletText", 0);
		// Start offers Continue only when this key is 1, so a new game removes that option until
		// the flag is set again.
		PlayerPrefs.SetInt("Level0Done", 0);

		//Level20SigiBonus
		for (int i = 0; i < numberOfLevels + 1f; i++) {
			// Runs for i = 0 to 20, since 20 < 21f holds but 21 < 21f does not. It rewrites bonus
			// keys that the first loop already zeroed.
			PlayerPrefs.SetInt("Level" + i + "SigiBonus", 0);
		}
		
		//Load
		SceneManager.LoadScene(firstLevelToLoad);
	}

	/// <summary>
	/// Keeps level progress, coins and lives. It clears only the per-run bonus count and the four
	/// Sigi flags before opening the level select scene.
	/// </summary>
	public void Continue() {
		GetComponent<AudioSource>().Play();
		PlayerPrefs.SetInt("BonusCount", 0);

		//Sigis
		for (int i = 0; i < 4; i++) {
			PlayerPrefs.SetInt("Sigi" + i, 0);
		}

		SceneManager.LoadScene(levelSelect);
	}

	/// <summary>
	/// Opens the settings panel with the controls page as its default content. Controls also plays
	/// alternativeSound, so that sound is started twice in this frame. The highlight is looked up
	/// by the object name ControlsButton; if no object has that name, the selection is cleared.
	/// </summary>
	public void Options() {
		//MainMenu
		alternativeSound.Play();

		//Default
		Controls();

		//Settings panel
		settingsPanel.GetComponent<Animator>().SetBool("Settings", true);

		//Highlight
		theEventSystem.SetSelectedGameObject(GameObject.Find("ControlsButton"));
	}

	/// <summary>
	/// Application.Quit is ignored when running inside the editor.
	/// </summary>
	public void QuitGame() {
		Application.Quit();
	}

	//Subsettingspanels
	public void Controls() {
		//Games
		alternativeSound.Play();

		//Controls
		settingsTextsControls[0] = "Sigi supports touch screen controls and a wide range of common joypads and keyboards. \n\nTOUCHSCREEN\nPress the on-screen buttons to control the player. \n\nJOYPAD\nUse the analog or digital stick for movement, A button to jump and B button to shoot. \n\nKEYBOARD\nLeft/right arrow keys for movement, Space to jump and CTRL or Command to shoot.";
		// Entries 1 to 3 repeat entry 0 in the other three languages, so any change to the
		// controls text has to be made in all four.
		settingsTextsControls[1] = "Sigi supporte, en plus de l‘écran tactile, une large sélection de manettes et de claviers. \n\nECRAN TACTILE\nLes boutons affichés contrôlent le joueur. \n\nMANETTE\nUtilise le stick analogique ou la croix directionnelle pour le mouvement, A pour sauter et B pour tirer.\n\nCLAVIER\nLes flèches gauche/droite pour le mouvement, la barre Espace pour sauter et CTRL ou Commande pour tirer.";
		settingsTextsControls[2] = "Sigi unterstützt, neben dem Touch-Screen, eine große Auswahl von Joypads und Tastaturen. \n\nTOUCHSCREEN\nDu kannst den Spieler mit den Bildschirm-Buttons steuern.\n\nJOYPAD\nBenutze den Analog- oder den Digital-Stick für die Bewegung. A zum springen, B zum schießen.\n\nTASTATUR\nLinks-Rechts Pfeiler für die Steuerung, Space zum springen und STRG oder Command zum schießen.";
		settingsTextsControls[3] = "Sigi ënnerstëtzt, nieft dem Touch-Screen, eng gréisser Auswiel vu gängegen Joypads an Tastaturen. \n\nTOUCHSCREEN\nDu kanns de Spiller mat den on-screen Buttons steieren. \n\nJOYPAD\nBenotz den Analog- oder den Digital-Stick fir d‘Bewegung. Mat A kanns du sprangen, mat B schéissen.\n\nTASTATUR\nLénks/riets Feiler fir d‘Steierung, Space fir ze sprangen an CTRL oder Command fir ze schéissen.";

		//Texts
		settingsText.text = settingsTextsControls[activeLanguage];
	}

	/// <summary>
	/// Shows the hints page in the settings panel. Like Controls, it rewrites all four strings on
	/// every call before picking the one for activeLanguage.
	/// </summary>
	public void Hints() {
		//Game
		alternativeSound.Play();

		//Hints
		settingsTextsHints[0] = "Find secret caves full of bonus treasures. Collect SIGI letters and coins for extra-lives. This will also influence your final score. \n\n*Level Name* marks full points for that level. \n\nYou can jump on most enemies, but touching a boss is usually fatal. \n\nAlso, there is no time-limit, but daring players will get the biggest in-game rewards!";
		settingsTextsHints[1] = "Trouve des grottes secrètes remplies de trésors. Collectionne les lettres SIGI et des pièces pour recevoir des vies supplémentaires. Cela influencera également ton score final. \n\n*Nom du niveau* marque un niveau entièrement résolu. \n\nOn peut sauter sur la plupart des ennemies, mais toucher un boss est généralement fatal. \n\nAussi, il n’y a pas de limite dans le temps, mais les joueurs courageux auront le plus grand bonus!";
		settingsTextsHints[2] = "Finde geheime Höhlen voller Schätze. Sammele SIGI Buchstaben und Münzen um Extra-Leben zu erhalten. Das beeinflusst dein Endresultat. \n\n*Level Name* bedeutet volle Punktzahl für dieses Level. \n\nDu kannst auf die meisten Gegner springen, aber der Kontakt mit einem Boss ist meistens fatal. \n\nAuch gibt es kein Zeitlimit, aber mutige Spieler werden mit dem größten Bonus belohnt.";
		settingsTextsHints[3] = "Fann geheim Höhlen voller Schätz. Sammel SIGI Buschtawen a Mënzen fir Extra-Liewen ze kréien. Dat beaflosst däin Endresultat.\n\n*Level Numm* bedeit voll Punktzuel fir dee Level. \n\nDu kanns op déi meeschte Géigner sprangen, awer de Kontakt mat engem Boss ass meeschtens fatal. \n\nOch gëtt et keng Zäitlimite, mee muteg Spiller ginn mam gréisste Bonus belount.";

		//Texts
		settingsText.text = settingsTextsHints[activeLanguage];
	}

	/// <summary>
	/// Fills the credit line for all four languages and shows the active one in creditsText, which
	/// is separate from the settings panel text.
	/// </summary>
	public void Credtis() {
		settingsTextsCredits[0] = "©2017 studio.example – Game: Alex 'Foxbyte' Morgan – Music: Robin 'Drumkit' Hale";
		settingsTextsCredits[1] = "©2017 studio.example – Jeu: Alex 'Foxbyte' Morgan – Musique: Robin 'Drumkit' Hale";
		settingsTextsCredits[2] = "©2017 studio.example – Spiel: Alex 'Foxbyte' Morgan – Musik: Robin 'Drumkit' Hale";
		settingsTextsCredits[3] = "©2017 studio.example – Spill: Alex 'Foxbyte' Morgan – Musek: Robin 'Drumkit' Hale";

		creditsText.text = settingsTextsCredits[activeLanguage];
	}

	/// <summary>
	/// The flag is 1 only when leaving for LanguageSelect from here; Start sets it back to 0 when
	/// the menu loads again.
	/// </summary>
	public void ChangeLanguage() {
		//From MainMenu switch (language)
		PlayerPrefs.SetInt("FromMainMenu", 1);

		//Load
		SceneManager.LoadScene("LanguageSelect");
	}

	//Subsubpanel Back button
	public void BackToMenu() {
		//Game
		alternativeSound.Play();

		//Back
		settingsPanel.GetComponent<Animator>().SetBool("Settings", false);

		//Highlight
		if (continueButton.gameObject.activeSelf) {
			// Focus returns to Continue when it is showing, otherwise to the new game button. Both
			// are found by object name, so these names must match the scene objects.
			theEventSystem.SetSelectedGameObject(GameObject.Find("ContinueGameButton"));
		} else {
			theEventSystem.SetSelectedGameObject(GameObject.Find("NewGameButton"));
		}
	}

	/// <summary>
	/// Writes into the label tables by index, so it must run after Awake has allocated them.
	/// </summary>
	private void SetTexts() {
		baselineTexts[0] = "A fart for Melusina";
		baselineTexts[1] = "Un pet pour Mélusina";
		baselineTexts[2] = "Ein Furz für Melusina";
		baselineTexts[3] = "Ee Fuerz fir d'Melusina";

		startButtonTexts[0] = "New game";
		startButtonTexts[1] = "Nouveau jeu";
		startButtonTexts[2] = "Neues Spiel";
		startButtonTexts[3] = "Neit Spill";

		continueButtonTexts[0] = "Continue";
		continueButtonTexts[1] = "Continuer";
		continueButtonTexts[2] = "Weiterspielen";
		continueButtonTexts[3] = "Weiderspillen";

		controlsButtonTexts[0] = "Controls";
		controlsButtonTexts[1] = "Commandes";
		controlsButtonTexts[2] = "Steuerung";
		controlsButtonTexts[3] = "Steierung";

		hintsButtonTexts[0] = "Hints";
		hintsButtonTexts[1] = "Aide";
		hintsButtonTexts[2] = "Hilfe";
		hintsButtonTexts[3] = "Hëllef";

		languageButtonTexts[0] = "Language";
		languageButtonTexts[1] = "Langue";
		languageButtonTexts[2] = "Sprache";
		languageButtonTexts[3] = "Sprooch";
	}
}
