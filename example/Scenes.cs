/*
 * Builds each scene of the main path from code. Register pairs scene names with builder methods,
 * and the builders create objects through the Obj helpers and fill their public fields as the
 * editor would. LevelBase lays out what every level shares and returns its LevelManager. Level0
 * and LevelSelect call it first and then add their own objects, so any lookup of a shared object
 * must come after that call. Object names matter, because Program's press and touch commands find
 * objects by name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using InControl;

/// <summary>
/// The scenes of the main path, built as the engine would load them: only the objects the
/// scripts look up or are given, with blank sprites and silent audio sources.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each name must match the strings handed to the scripts below (firstLevelToLoad, levelSelect,
	/// mainMenu, levelToLoad) and the LanguageSelect scene that Main loads first.
	/// </summary>
	public static void Register()
	{
		Host.Scene("LanguageSelect", LanguageSelect);
		Host.Scene("MainMenu", MainMenu);
		Host.Scene("Level0", Level0);
		Host.Scene("LevelSelect", LevelSelect);
	}

	public static GameObject Obj(string name, Vector3 position, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		// Each Type is added in the order listed, through AddComponent<T> made generic for that
		// type by reflection; with no types the object holds only its transform, placed at
		// position.
		foreach (var type in components) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
		return go;
	}

	public static GameObject Obj(string name, params Type[] components) { return Obj(name, Vector3.zero, components); }

	public static GameObject Child(GameObject parent, string name, Vector3 offset, params Type[] components)
	{
		// The offset is added to the parent's current world position before parenting, so it is a
		// world offset: the player at the origin gets its GroundCheck at (0, -0.5, 0).
		var go = Obj(name, parent.transform.position + offset, components);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Returns the same object, so a deactivated object can be built and assigned in one
	/// expression.
	/// </summary>
	public static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

	/// <summary>
	/// The template is built in the scene like any other object and then handed to Host.Prefab;
	/// what that returns is what the scripts keep.
	/// </summary>
	public static GameObject Prefab(string name, params Type[] components) { return Host.Prefab(Obj(name, components)); }

	public static AudioSource Sound(string name) { return Obj(name, typeof(AudioSource)).GetComponent<AudioSource>(); }

	public static Text Label(string name) { return Obj(name, typeof(Text)).GetComponent<Text>(); }

	/// <summary>A UI button with a text child; pressing it calls the given action.</summary>
	public static Button UIButton(string name, Action onClick, GameObject parent = null)
	{
		// Program's press command looks a button up by name, first as typed and then with Button
		// appended, so press NewGame reaches NewGameButton.
		var go = Obj(name, typeof(Button));
		if (parent != null) go.transform.parent = parent.transform;
		// The Text child gives the button its label object.
		Child(go, "Text", Vector3.zero, typeof(Text));
		var button = go.GetComponent<Button>();
		button.onClick = onClick;
		return button;
	}

	public static void LanguageSelect()
	{
		// The BlackPanel starts inactive, and the Animator on it is the fade the controller holds.
		var controller = Obj("LanguageController", typeof(LanguageController), typeof(AudioSource)).GetComponent<LanguageController>();
		controller.blackPanel = Inactive(Obj("BlackPanel", typeof(Image), typeof(Animator)));
		controller.blackPanelFade = controller.blackPanel.GetComponent<Animator>();
		// These button names are the words a press line uses; each button calls the controller
		// method directly.
		UIButton("English", controller.SetEnglish);
		UIButton("French", controller.SetFrench);
		UIButton("German", controller.SetGerman);
		UIButton("Luxembourgish", controller.SetLuxemburgish);
		UIButton("DeleteAll", controller.DeleteAllPlayerPrefs);
	}

	public static void MainMenu()
	{
		var menu = Obj("MainMenu", typeof(MainMenu), typeof(AudioSource)).GetComponent<MainMenu>();
		// Both names must match scenes registered in Register.
		menu.firstLevelToLoad = "Level0";
		menu.levelSelect = "LevelSelect";
		menu.startingLives = 5;
		menu.baselineTextHolder = Label("Baseline");
		menu.creditsText = Label("Credits");
		menu.theEventSystem = Obj("EventSystem", typeof(EventSystem)).GetComponent<EventSystem>();
		menu.startButton = UIButton("NewGameButton", menu.NewGame);
		menu.continueButton = UIButton("ContinueGameButton", menu.Continue);
		// The continue button starts inactive but stays referenced by the menu.
		menu.continueButton.gameObject.SetActive(false);
		menu.optionsButton = UIButton("OptionsButton", menu.Options);
		menu.controlsButton = UIButton("ControlsButton", menu.Controls);
		menu.hintsButton = UIButton("HintsButton", menu.Hints);
		menu.languageButton = UIButton("LanguageButton", menu.ChangeLanguage);
		menu.quitButton = UIButton("QuitButton", menu.QuitGame);
		// BackButton is stored in no field, so only a press by its name reaches it.
		UIButton("BackButton", menu.BackToMenu);
		menu.clouds = Obj("Clouds");
		menu.alternativeSound = Sound("AlternativeSound");
		menu.settingsPanel = Obj("SettingsPanel", typeof(Animator));
		menu.settingsText = Label("SettingsText");
	}

	/// <summary>What every level scene holds: the player, camera, level manager with its HUD,
	/// pause screen, touch controls and music.</summary>
	public static LevelManager LevelBase()
	{
		// With the stub's default 1 by 1 BoxCollider2D and gravity scale 1, Program's Physics
		// moves the player. Standing at the origin, its bottom is at -0.5, the Ground's top, so on
		// the first frame it comes to rest at y = 0.
		var player = Obj("Player", typeof(PlayerController), typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer), typeof(BoxCollider2D));
		// HurtPlayer compares against this tag.
		player.tag = "Player";
		var hero = player.GetComponent<PlayerController>();
		hero.moveSpeed = 5f;
		hero.jumpForce = 12f;
		hero.knockBackForce = 8f;
		hero.invincibleDuration = 1f;
		hero.flashLength = 0.3f;
		hero.onPlatformSpeedModifier = 1.5f;
		// A one-bit mask for the Ground layer; layer 8, for example, gives 256. It must agree with
		// the layer set on the Ground object below.
		hero.whatIsGround = 1 << LayerMask.NameToLayer("Ground");
		// GroundCheck and StompBox sit half a unit down, at the bottom edge of the player's
		// unit-high collider.
		hero.groundCheck = Child(player, "GroundCheck", new Vector3(0f, -0.5f, 0f)).transform;
		hero.firePoint = Child(player, "FirePoint", new Vector3(0.5f, 0f, 0f)).transform;
		var stomp = Child(player, "StompBox", new Vector3(0f, -0.5f, 0f), typeof(StompEnemy), typeof(BoxCollider2D), typeof(ShakeCameraController));
		stomp.tag = "StompBox";
		stomp.GetComponent<StompEnemy>().bounceForce = 10f;
		stomp.GetComponent<StompEnemy>().stompParticle = Prefab("StompParticle");
		stomp.GetComponent<ShakeCameraController>().shakeAmount = 0.2f;
		hero.thunder = Inactive(Child(player, "Thunder", Vector3.zero));
		hero.jump = Sound("JumpSound");
		hero.pickUpWeaponSound = Sound("WeaponSound");
		// One bullet template serves all five slots; with gravityScale 0, Program's Physics skips
		// it, so it gets no gravity.
		var bullet = Prefab("Bullet", typeof(BulletController), typeof(Rigidbody2D), typeof(BoxCollider2D));
		bullet.tag = "Bullet";
		bullet.GetComponent<Rigidbody2D>().gravityScale = 0f;
		bullet.GetComponent<BulletController>().bulletSpeed = 15f;
		bullet.GetComponent<BulletController>().sprayRange = 1f;
		bullet.GetComponent<BulletController>().damageToGive = 1;
		bullet.GetComponent<BulletController>().particlesBlast = Prefab("BulletBlast");
		// bullet, numberOfBullets and waitBetweenShots are parallel arrays and keep five entries
		// each.
		hero.bullet = new[] { bullet, bullet, bullet, bullet, bullet };
		hero.numberOfBullets = new[] { 1, 2, 3, 1, 1 };
		hero.waitBetweenShots = new[] { 0.3f, 0.4f, 0.5f, 0.3f, 0.3f };
		hero.deadSigi = Prefab("DeadSigi", typeof(SigiDead), typeof(Rigidbody2D), typeof(SpriteRenderer));
		hero.deadStompParticle = Prefab("DeadStompParticle");
		hero.splashParticle = Prefab("Splash");

		// Ground spans x from -100 to 100 with its top at y = -0.5. It needs the Ground layer as
		// well as the tag, since Program's Physics and whatIsGround go by the layer.
		var ground = Obj("Ground", new Vector3(0f, -1f, 0f), typeof(BoxCollider2D));
		ground.tag = "Ground";
		ground.layer = LayerMask.NameToLayer("Ground");
		ground.GetComponent<BoxCollider2D>().size = new Vector2(200f, 1f);

		// z = -10 is the depth CameraController keeps, since it reuses its own z while following.
		var camera = Obj("Main Camera", new Vector3(0f, 0f, -10f), typeof(Camera), typeof(CameraController)).GetComponent<CameraController>();
		camera.followAhead = 2f;
		camera.smoothing = 3f;

		Obj("TouchManager", typeof(TouchManager));
		Obj("CoinUI", new Vector3(-8f, 4.5f, 0f));

		var manager = Obj("LevelManager", typeof(LevelManager)).GetComponent<LevelManager>();
		manager.waitToRespawn = 1f;
		manager.startingLives = 5;
		// Screens and panels begin inactive; here they are only referenced.
		manager.fadeInScreen = Inactive(Obj("FadeIn"));
		manager.fadeOutScreen = Inactive(Obj("FadeOut"));
		manager.thunderPanel = Inactive(Obj("ThunderPanel"));
		manager.gameOverScreen = Inactive(Obj("GameOverScreen", typeof(GameOver)));
		// Each HUD text carries its own ScaleEffect, fetched from the same object.
		manager.coinText = Obj("CoinText", new Vector3(-7f, 4.5f, 0f), typeof(Text), typeof(ScaleEffect)).GetComponent<Text>();
		manager.scaleCoinsText = manager.coinText.GetComponent<ScaleEffect>();
		manager.livesText = Obj("LivesText", new Vector3(-7f, 3.5f, 0f), typeof(Text), typeof(ScaleEffect)).GetComponent<Text>();
		manager.scaleLivesText = manager.livesText.GetComponent<ScaleEffect>();
		manager.speechText = Label("SpeechText");
		manager.heart1 = Obj("Heart1", typeof(Image)).GetComponent<Image>();
		manager.heart2 = Obj("Heart2", typeof(Image)).GetComponent<Image>();
		manager.heart3 = Obj("Heart3", typeof(Image)).GetComponent<Image>();
		manager.heartFull = new Sprite { name = "HeartFull" };
		manager.heartEmpty = new Sprite { name = "HeartEmpty" };
		manager.coinSound = Sound("CoinSound");
		manager.hurtPlayerSound = Sound("HurtSound");
		manager.healthUpSound = Sound("HealthUpSound");
		manager.livesSound = Sound("LivesSound");
		manager.killPlaneDeathSound = Sound("KillPlaneSound");
		manager.collected4Sigis = Sound("Collected4Sigis");
		manager.bonusEnter = Sound("BonusEnterSound");
		manager.textOnceDone = Prefab("TextOnceDone");
		manager.bonusLevelExitPoint = Obj("BonusLevelExitPoint", new Vector3(30f, 0f, 0f)).transform;

		var music = Obj("MusicController", typeof(MusicController)).GetComponent<MusicController>();
		music.useDayTime = true;
		music.levelMusic = new[] { Sound("Morning"), Sound("Day"), Sound("Night") };
		music.stingerMusic = Sound("Stinger");
		music.alternativeLevelMusic = Sound("AlternativeMusic");

		var pause = Obj("PauseScreen", typeof(PauseScreen)).GetComponent<PauseScreen>();
		pause.levelSelect = "LevelSelect";
		pause.mainMenu = "MainMenu";
		// The pause screen has its own EventSystem, whose first selection is the resume button.
		pause.theEventSystem = Obj("EventSystem", typeof(EventSystem)).GetComponent<EventSystem>();
		pause.thePauseScreen = Inactive(Obj("PausePanel"));
		// The three pause buttons are parented under the inactive PausePanel; continueButton and
		// resumeButton refer to the same object.
		pause.continueButton = UIButton("ResumeButton", pause.ResumeGame, pause.thePauseScreen);
		pause.resumeButton = pause.continueButton.gameObject;
		pause.theEventSystem.firstSelectedGameObject = pause.resumeButton;
		pause.levelsButton = UIButton("LevelsButton", pause.LevelSelect, pause.thePauseScreen);
		// The levels button exists but is not interactable.
		pause.levelsButton.interactable = false;
		pause.quitButton = UIButton("MainMenuButton", pause.QuitToMainMenu, pause.thePauseScreen);
		pause.baselineTextHolder = Label("PauseBaseline");
		pause.warningTextHolder = Label("PauseWarning");
		return manager;
	}

	public static void Level0()
	{
		LevelBase();

		// Level objects lie to the right of the player along x: coin at 3, checkpoint at 8, zombie
		// patrolling from 12 to 16, level end at 20. The kill plane lies at y = -10, below the
		// ground.
		var coin = Obj("Coin", new Vector3(3f, 0f, 0f), typeof(Coin), typeof(Animator), typeof(BoxCollider2D));
		coin.GetComponent<Coin>().coinValue = 1;
		coin.GetComponent<Coin>().collectSpeed = 30f;

		var checkpoint = Obj("Checkpoint", new Vector3(8f, 0f, 0f), typeof(CheckpointController), typeof(SpriteRenderer), typeof(AudioSource), typeof(BoxCollider2D));
		checkpoint.tag = "Checkpoint";
		checkpoint.GetComponent<CheckpointController>().checkpointActive = new Sprite { name = "CheckpointActive" };
		checkpoint.GetComponent<CheckpointController>().idleParticles = Child(checkpoint, "IdleParticles", Vector3.zero);

		// The kill plane has only a collider and its tag.
		Obj("KillPlane", new Vector3(0f, -10f, 0f), typeof(BoxCollider2D)).tag = "KillPlane";

		// The zombie has a Rigidbody2D and a box collider, so Program's Physics lands it on the
		// ground just as it does the player. It deals damage 1 and has health 2.
		var zombie = Obj("Zombie", new Vector3(14f, 0f, 0f), typeof(EnemyBasic), typeof(EnemyHealthController), typeof(HurtPlayer), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(BoxCollider2D));
		zombie.tag = "Enemy";
		var walker = zombie.GetComponent<EnemyBasic>();
		walker.moveSpeed = 1f;
		// The patrol bounds are separate objects, not children, so they do not move with the
		// zombie.
		walker.leftPoint = Obj("ZombieLeft", new Vector3(12f, 0f, 0f)).transform;
		walker.rightPoint = Obj("ZombieRight", new Vector3(16f, 0f, 0f)).transform;
		zombie.GetComponent<HurtPlayer>().damageToGive = 1;
		var health = zombie.GetComponent<EnemyHealthController>();
		health.myHealth = 2;
		health.knockBackForce = 2f;
		health.flashLength = 0.1f;
		health.deathParticles = Prefab("DeathParticles");
		health.hitParticles = Prefab("HitParticles");
		health.bigCoin = Prefab("BigCoin");

		var end = Obj("LevelEnd", new Vector3(20f, 0f, 0f), typeof(LevelEnd), typeof(LevelEndSettings), typeof(ShakeCameraController), typeof(BoxCollider2D));
		var levelEnd = end.GetComponent<LevelEnd>();
		levelEnd.waitToFart = 1f;
		levelEnd.waitToMove = 0.5f;
		levelEnd.waitToLoad = 1f;
		levelEnd.signAnim = Obj("Sign", typeof(Animator)).GetComponent<Animator>();
		levelEnd.chimneyAnim = Obj("Chimney", typeof(Animator)).GetComponent<Animator>();
		levelEnd.chipVanParticle = Prefab("ChipVanParticle");
		levelEnd.signSound = Sound("SignSound");
		levelEnd.blingSound = Sound("BlingSound");
		levelEnd.fireWorksSource = Child(end, "FireWorksSource", new Vector3(0f, 2f, 0f)).transform;
		end.GetComponent<ShakeCameraController>().shakeAmount = 0.5f;
		// Names the registered LevelSelect scene.
		end.GetComponent<LevelEndSettings>().levelToLoad = "LevelSelect";
	}

	public static void LevelSelect()
	{
		// LevelBase must run first, because the map takes its pause panel from the PauseScreen
		// that LevelBase created.
		LevelBase();
		var marker = Obj("SigiLevelSelect", typeof(LevelSelectController), typeof(AudioSource));
		var map = marker.GetComponent<LevelSelectController>();
		map.smoothing = 5f;
		map.tunnel = Obj("Tunnel");
		map.pausePanel = UnityEngine.Object.FindObjectOfType<PauseScreen>().thePauseScreen;
		// Builds 21 doors, 3 units apart, from x = 0 to x = 60. Doors 5, 10, 15 and 20 are boss
		// doors; i > 0 excludes door 0.
		map.theLevels = new Transform[21];
		for (int i = 0; i < map.theLevels.Length; i++)
		{
			var door = Obj("Level" + i, new Vector3(i * 3f, 0f, 0f), typeof(LevelDoor)).GetComponent<LevelDoor>();
			door.isBossDoor = i > 0 && i % 5 == 0;
			door.doorBottom = Child(door.gameObject, "DoorBottom", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			door.doorBottomOpen = new Sprite { name = "DoorOpen" };
			door.doorBottomClosed = new Sprite { name = "DoorClosed" };
			door.bossDoorBottomOpen = new Sprite { name = "BossDoorOpen" };
			// Each door holds four titles, the second in French.
			door.levelTitles = new[] { "Level " + i, "Niveau " + i, "Level " + i, "Level " + i };
			map.theLevels[i] = door.transform;
		}
		var cloud = Obj("MapCloud", new Vector3(5f, 5f, 0f), typeof(MapClouds)).GetComponent<MapClouds>();
		cloud.speed = 0.5f;
	}
}
