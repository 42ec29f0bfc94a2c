/*
 * Loads the language picker, main menu, level-select map and credits scenes through the test host
 * and checks their buttons, labels, navigation and PlayerPrefs effects. Map and Press are shared
 * by the map tests: Map seeds progress before loading the map, and Press holds a key for one
 * frame, then releases it for a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
	[Fact]
	public void LanguageChoiceSavesFadesAndLoadsMainMenu()
	{
		Host.Load("LanguageSelect");
		Host.Frame();
		var languages = Find<LanguageController>();
		languages.SetGerman();
		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.True(languages.blackPanel.activeSelf);
		Assert.True(languages.blackPanelFade.GetBool("Fade"));
		// The fade holds the scene for between 0.5 s and 0.7 s before MainMenu loads.
		Run(0.5f);
		Assert.Equal("LanguageSelect", Scene);
		Run(0.2f);
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void SavedLanguageSkipsToMainMenuUnlessReopenedFromMenu()
	{
		PlayerPrefs.SetInt("Language", 1);
		PlayerPrefs.SetInt("FromMainMenu", 1);
		Host.Load("LanguageSelect");
		Host.Frame();
		Assert.Equal("LanguageSelect", Scene);
		PlayerPrefs.SetInt("FromMainMenu", 0);
		Host.Load("LanguageSelect");
		Host.Frame();
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void MainMenuLabelsContinueNewGameAndPanels()
	{
		// Language 3 selects the Luxembourgish labels; a fresh save hides both continue and quit.
		PlayerPrefs.SetInt("Language", 3);
		Host.Load("MainMenu");
		Host.Frame();
		var menu = Object.FindObjectOfType<MainMenu>();
		Assert.Equal("Neit Spill", menu.startButton.GetComponentInChildren<Text>().text);
		Assert.Equal("Ee Fuerz fir d'Melusina", menu.baselineTextHolder.text);
		Assert.False(menu.continueButton.gameObject.activeSelf);
		Assert.False(menu.quitButton.gameObject.activeSelf);
		Assert.True(Host.Press("OptionsButton"));
		Assert.True(menu.settingsPanel.GetComponent<Animator>().GetBool("Settings"));
		Assert.StartsWith("Sigi ënnerstëtzt", menu.settingsText.text);
		Assert.Equal("ControlsButton", menu.theEventSystem.currentSelectedGameObject.name);
		Host.Press("HintsButton");
		Assert.StartsWith("Fann geheim", menu.settingsText.text);
		Host.Press("BackButton");
		Assert.False(menu.settingsPanel.GetComponent<Animator>().GetBool("Settings"));
		Assert.Equal("NewGameButton", menu.theEventSystem.currentSelectedGameObject.name);
		// Clouds just past -15 wrap around to x 15.
		menu.clouds.transform.position = new Vector3(-14.999f, 2f, 0f);
		Host.Frame();
		Assert.Equal(15f, menu.clouds.transform.position.x);
		PlayerPrefs.SetInt("Sigi2", 1);
		PlayerPrefs.SetInt("Level3", 1);
		// New game clears level unlocks, letters and coins and starts with 5 lives.
		Host.Press("NewGameButton");
		Host.Frame();
		Assert.Equal("Level0", Scene);
		Assert.Equal(5, PlayerPrefs.GetInt("Lives"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level3") + PlayerPrefs.GetInt("Sigi2") + PlayerPrefs.GetInt("Coins"));

		PlayerPrefs.SetInt("Level0Done", 1);
		PlayerPrefs.SetInt("Coins", 40);
		PlayerPrefs.SetInt("Sigi1", 1);
		Host.Load("MainMenu");
		Host.Frame();
		menu = Object.FindObjectOfType<MainMenu>();
		Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
		Assert.Equal("Weiderspillen", menu.continueButton.GetComponentInChildren<Text>().text);
		Assert.Same(menu.continueButton.gameObject, menu.theEventSystem.firstSelectedGameObject);
		// Continue keeps the coins but clears letter flags such as Sigi1.
		Host.Press("ContinueGameButton");
		Host.Frame();
		Assert.Equal("LevelSelect", Scene);
		Assert.Equal(40, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sigi1"));

		// After a game over, the continue button stays hidden.
		PlayerPrefs.SetInt("GameOver", 1);
		Host.Load("MainMenu");
		Host.Frame();
		Assert.False(Object.FindObjectOfType<MainMenu>().continueButton.gameObject.activeSelf);
		Host.Press("LanguageButton");
		Host.Frame();
		Assert.Equal("LanguageSelect", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("FromMainMenu"));
		Host.Load("MainMenu");
		Host.Frame();
		Object.FindObjectOfType<MainMenu>().QuitGame();
		Assert.True(Host.quit);
	}

	/// <summary>
	/// Saves the last played level and unlocks levels 1 to unlocked, then loads the map and returns
	/// its controller.
	/// </summary>
	static LevelSelectController Map(int lastPlayed, int unlocked)
	{
		PlayerPrefs.SetInt("LastPlayedLevel", lastPlayed);
		for (int i = 1; i <= unlocked; i++) PlayerPrefs.SetInt("Level" + i, 1);
		Host.Load("LevelSelect");
		Host.Frame();
		return Object.FindObjectOfType<LevelSelectController>();
	}

	static void Press(string key)
	{
		Host.Key(key, true);
		Host.Frame();
		Host.Key(key, false);
		Host.Frame();
	}

	[Fact]
	public void LevelSelectWalksBetweenUnlockedDoorsAndEntersOne()
	{
		var map = Map(1, 3);
		// Doors are 3 units apart, so level 1 starts at x 3. The walker waits more than 0.9 s
		// before moving on to level 2 at x 6.
		Assert.Equal(3f, map.transform.position.x);
		Assert.Null(GameObject.Find("Player"));
		Run(0.9f);
		Assert.Equal(3f, map.transform.position.x);
		Run(2f);
		Assert.Equal(6f, map.transform.position.x, 1);
		Press("LeftArrow");
		Run(2f);
		Assert.Equal(3f, map.transform.position.x, 1);
		// Walking left turns the walker to face left with x scale -1.
		Assert.Equal(-1f, map.transform.localScale.x);
		Press("RightArrow");
		Press("RightArrow");
		Run(2f);
		Assert.Equal(9f, map.transform.position.x, 1);
		Press("RightArrow");
		Run(2f);
		// Level 3 is the last unlocked door, so another right press leaves it at x 9.
		Assert.Equal(9f, map.transform.position.x, 1);
		Assert.Equal("Level 3", Object.FindObjectOfType<LevelManager>().speechText.text);
		Press("LeftControl");
		Assert.Equal("Level3", Scene);

		// Level 20 at 3 units per door gives x 60.
		map = Map(20, 21);
		Run(2f);
		Assert.Equal(60f, map.transform.position.x);
		Press("LeftControl");
		Assert.Equal("Level20", Scene);
	}

	[Fact]
	public void LevelDoorsShowTheirStateAndTitle()
	{
		PlayerPrefs.SetInt("Level2SigiBonus", 1);
		PlayerPrefs.SetInt("Level0SigiBonus", 1);
		// With five levels unlocked, doors 1 to 5 show open, door 5 with the boss sprite, and
		// doors 0 and 6 show closed.
		Map(0, 5);
		string[] sprites = new string[7];
		for (int i = 0; i < 7; i++) sprites[i] = GameObject.Find("Level" + i).GetComponent<LevelDoor>().doorBottom.sprite.name;
		Assert.Equal(new[] { "DoorClosed", "DoorOpen", "DoorOpen", "DoorOpen", "DoorOpen", "BossDoorOpen", "DoorClosed" }, sprites);
		var speech = Object.FindObjectOfType<LevelManager>().speechText;
		Assert.Equal("Level 0", speech.text);
		// Moving the walker to x 6.2, beside door 2, switches the title to that level's starred
		// text.
		Object.FindObjectOfType<LevelSelectController>().transform.position = new Vector3(6.2f, 0f, 0f);
		Host.Frame();
		Assert.Equal("* Level 2 *", speech.text);
		Assert.Null(GameObject.Find("Tunnel"));

		// From last played level 15, the map shows the tunnel and removes the letter holder, bonus
		// entrance and background planes.
		PlayerPrefs.SetInt("LastPlayedLevel", 15);
		Host.Scene("LevelSelect", () =>
		{
			Scenes.LevelSelect();
			Scenes.Obj("SigiHolder");
			Scenes.Obj("BonusLevelEnter");
			Scenes.Obj("BackgroundPlanes");
			Scenes.Obj("HideSigiBonus", typeof(HideSigiBonus));
		});
		Host.Load("LevelSelect");
		Host.Frame();
		Assert.NotNull(GameObject.Find("Tunnel"));
		Assert.Null(GameObject.Find("SigiHolder"));
		Assert.Null(GameObject.Find("BonusLevelEnter"));
		Assert.Null(GameObject.Find("BackgroundPlanes"));
	}

	[Fact]
	public void SaveWipes()
	{
		Load("Credits", () => Scenes.Obj("Wipe", typeof(PlayerPrefsDelete), typeof(DeleteAllKeys), typeof(BoxCollider2D)));
		Host.Frame();
		var wipe = GameObject.Find("Wipe");
		PlayerPrefs.SetInt("Coins", 3);
		var other = Scenes.Obj("Rock", typeof(BoxCollider2D));
		// A collision with anything not tagged Player keeps saved keys. A Player collision, or a
		// direct DeleteAllPlayerPrefs call, removes every key.
		Host.Contact(wipe, other, "OnCollisionEnter2D");
		Assert.True(PlayerPrefs.HasKey("Coins"));
		var player = Scenes.Obj("Player", typeof(BoxCollider2D));
		player.tag = "Player";
		Host.Contact(wipe, player, "OnCollisionEnter2D");
		Assert.False(PlayerPrefs.HasKey("Coins"));
		PlayerPrefs.SetInt("Coins", 3);
		wipe.GetComponent<DeleteAllKeys>().DeleteAllPlayerPrefs();
		Assert.False(PlayerPrefs.HasKey("Coins"));
	}
}
