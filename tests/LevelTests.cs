/*
 * Drives whole level scenes through the test host, one scenario per fact, and checks the level
 * manager, player and pickups by their effects on health, lives, coins, scene loads and saved
 * PlayerPrefs. Each scene is built from a callback handed to Host.Scene, then loaded by Enter.
 * Enter refreshes the two static fields that most assertions read. Time advances with Host.Frame
 * for a single frame or Run for a span of seconds. Many assertions bracket a delay by checking
 * just before and just after it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : World
{
	/// <summary>
	/// Shared by every test and overwritten by each Enter. After a scene change that bypasses
	/// Enter, they point at destroyed objects until reassigned.
	/// </summary>
	static LevelManager manager;
	static PlayerController player;

	/// <summary>
	/// Builds a level from the shared base setup, then runs the optional extra callback so a test
	/// can add its own objects before the scene loads.
	/// </summary>
	static void Level(string name, Action extra = null)
	{
		Host.Scene(name, () => { Scenes.LevelBase(); if (extra != null) extra(); });
		Enter(name);
	}

	static void Level0()
	{
		Host.Scene("Level0", Scenes.Level0);
		Enter("Level0");
	}

	/// <summary>
	/// One frame after the load lets the scene's objects initialise before the manager and player
	/// are looked up.
	/// </summary>
	static void Enter(string name)
	{
		Host.Load(name);
		Host.Frame();
		manager = UnityEngine.Object.FindObjectOfType<LevelManager>();
		player = UnityEngine.Object.FindObjectOfType<PlayerController>();
	}

	static void Touch(GameObject other) { Host.Contact(player.gameObject, other); }

	/// <summary>
	/// Traces health from 3 to a death, a checkpoint respawn, and a game over that returns to the
	/// main menu.
	/// </summary>
	[Fact]
	public void HurtRespawnAndGameOver()
	{
		Level0();
		var zombie = GameObject.Find("Zombie");
		Host.Contact(zombie, GameObject.Find("Ground"));
		Assert.Equal(3, manager.currentHealth);
		Touch(zombie);
		Assert.Equal(2, manager.currentHealth);
		Assert.Equal(new[] { manager.heartFull, manager.heartFull, manager.heartEmpty }, new[] { manager.heart1.sprite, manager.heart2.sprite, manager.heart3.sprite });
		// The hit also sets the player's upward velocity to exactly the knock-back force.
		Assert.Equal(player.knockBackForce, player.myRigidBody.velocity.y);
		Assert.True(player.invincible);
		// The player is still invincible from the zombie hit, so this damage is ignored and health
		// stays 2.
		manager.HurtPlayer(1);
		Assert.Equal(2, manager.currentHealth);

		var checkpoint = GameObject.Find("Checkpoint");
		// The checkpoint is touched twice; the sprite and sound checks must still hold after the
		// repeat.
		Touch(checkpoint);
		Touch(checkpoint);
		Assert.Equal("CheckpointActive", checkpoint.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(checkpoint.GetComponent<AudioSource>().isPlaying);
		Host.Frame();
		Assert.Null(GameObject.Find("IdleParticles"));
		// The crate is created at x 5 and then moved away, so the respawn can be seen to put it
		// back.
		var crate = Obj("Crate", 5f, typeof(ResetOnRespawn), typeof(Rigidbody2D));
		Run(1.3f);
		crate.transform.position = new Vector3(9f, 9f, 0f);

		// 2 damage at 2 health kills the player, and lives drop from 5 to 4.
		manager.HurtPlayer(2);
		Host.Frame();
		Assert.Equal(4, manager.currentLives);
		Assert.False(player.gameObject.activeSelf);
		Run(manager.waitToRespawn + 0.1f);
		Assert.True(player.gameObject.activeSelf);
		// The player reappears at the checkpoint with health back at 3.
		Assert.Equal(new Vector3(6.5f, 1.5f, 0f), player.transform.position);
		Assert.Equal(new Vector3(5f, 0f, 0f), crate.transform.position);
		Assert.Equal(3, manager.currentHealth);

		Run(2f);
		var killPlane = GameObject.Find("KillPlane");
		// Two touches of the kill plane cost only one life, 4 to 3.
		Touch(killPlane);
		Touch(killPlane);
		Assert.Equal(3, manager.currentLives);
		Run(3f);

		manager.currentLives = 1;
		Touch(killPlane);
		Assert.True(manager.gameOverScreen.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
		// The game-over screen holds for about 5 s: still Level0 at 4.9 s, MainMenu by 5.1 s.
		Run(4.9f);
		Assert.Equal("Level0", Scene);
		Run(0.2f);
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void CoinsAndPickUps()
	{
		Level0();
		Touch(GameObject.Find("Coin"));
		Assert.True(manager.coinSound.isPlaying);
		Assert.Equal(0, manager.coinCount);
		// The coin count rises only after the collect delay, when the coin object is gone.
		Run(1f);
		Assert.Equal(1, manager.coinCount);
		Assert.Null(GameObject.Find("Coin"));

		// Worked example: the big coin spawns 2 coins worth 2 each, so 97 + 4 = 101. The expected
		// count of 1 with lives 5 to 6 means reaching 100 trades 100 coins for a life.
		manager.coinCount = 97;
		var coin = Scenes.Prefab("Coin", typeof(Coin), typeof(Animator), typeof(BoxCollider2D));
		coin.GetComponent<Coin>().coinValue = 2;
		coin.GetComponent<Coin>().collectSpeed = 30f;
		var big = Obj("BigCoin", 2f, typeof(CoinBig), typeof(SpriteRenderer), typeof(BoxCollider2D));
		big.GetComponent<CoinBig>().bigCoinValue = 2;
		big.GetComponent<CoinBig>().coin = coin;
		Host.Frame();
		Touch(big);
		Run(0.2f);
		var coins = UnityEngine.Object.FindObjectsOfType<Coin>();
		Assert.Equal(2, coins.Length);
		// The spawned coins appear at the player's position.
		Assert.Equal(player.transform.position, coins[0].transform.position);
		Assert.Null(GameObject.Find("BigCoin"));
		foreach (var c in coins) Touch(c.gameObject);
		Run(1f);
		Assert.Equal(1, manager.coinCount);
		Assert.Equal(6, manager.currentLives);

		manager.currentHealth = 1;
		var heal = Obj("Heal", 2f, typeof(ExtraHealth), typeof(BoxCollider2D));
		heal.GetComponent<ExtraHealth>().healthToGive = 5;
		var life = Obj("Life", 2f, typeof(ExtraLife), typeof(AudioSource), typeof(BoxCollider2D));
		life.GetComponent<ExtraLife>().livesToGive = 2;
		life.GetComponent<ExtraLife>().collectSpeed = 30f;
		Host.Frame();
		Touch(heal);
		Touch(life);
		// Health 1 plus 5 from the heal is held at the maximum of 3.
		Assert.Equal(3, manager.currentHealth);
		// The extra life is not counted at touch time; lives go from 6 to 8 only after the collect
		// delay.
		Assert.Equal(6, manager.currentLives);
		Run(1f);
		Assert.Equal(8, manager.currentLives);
		Assert.Equal("x8", manager.livesText.text);
	}

	[Fact]
	public void SecretCoinsTreasureBoxAndWeapons()
	{
		Level("Level2");
		var coin = Scenes.Prefab("Coin", typeof(Coin));
		var spawner = Obj("Secret", 1f, typeof(SecretCoinSpawner), typeof(ShakeCameraController), typeof(AudioSource), typeof(BoxCollider2D)).GetComponent<SecretCoinSpawner>();
		spawner.coin = coin;
		spawner.groundHole = spawner.stompParticle = spawner.textBlock = Scenes.Prefab("Effect");
		Host.Frame();
		var stompBox = player.stompBox;
		// A fall at -4 is too slow to trigger the stomp. The second contact at -6 spills 5 to 14
		// coins and bounces the player up at 10. A third stomp spills nothing more.
		player.myRigidBody.velocity = new Vector2(0f, -4f);
		Host.Frame();
		Host.Contact(stompBox, spawner.gameObject);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Coin>());
		player.myRigidBody.velocity = new Vector2(0f, -6f);
		Host.Contact(stompBox, spawner.gameObject);
		int spilled = UnityEngine.Object.FindObjectsOfType<Coin>().Length;
		Assert.InRange(spilled, 5, 14);
		Assert.Equal(10f, player.myRigidBody.velocity.y);
		Host.Contact(stompBox, spawner.gameObject);
		Assert.Equal(spilled, UnityEngine.Object.FindObjectsOfType<Coin>().Length);

		var box = Obj("Box", 4f, typeof(TreasureBoxController), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(ShakeCameraController), typeof(AudioSource), typeof(BoxCollider2D)).GetComponent<TreasureBoxController>();
		// Two hits while the box is airborne count once, taking hitsUntilOpen from 2 to 1, and the
		// box jumps with jumpForce 3. After landing, the last hit opens it. The three treasures
		// appear only when it lands again, at which point it moves to the Inactive layer.
		box.hitsUntilOpen = 2;
		box.jumpForce = 3f;
		box.grounded = true;
		box.treasureHit = Scenes.Sound("TreasureHit");
		box.treasureParticles = Scenes.Prefab("TreasureParticles");
		box.allTreasures = new GameObject[20];
		for (int i = 0; i < 20; i++) box.allTreasures[i] = Scenes.Prefab("Treasure", typeof(WeaponCollectible), typeof(BoxCollider2D));
		// Pinning the minimum and maximum weapon levels to 4 fixes the weapon range the treasures
		// can draw from.
		manager.minLevelWeapon = manager.maxLevelWeapon = 4;
		Host.Frame();
		var bullet = Obj("Bullet", 4f, typeof(BoxCollider2D));
		bullet.tag = "Bullet";
		Host.Contact(box.gameObject, bullet);
		Host.Contact(box.gameObject, bullet);
		Assert.Equal(1, box.hitsUntilOpen);
		Assert.Equal(3f, box.GetComponent<Rigidbody2D>().velocity.y);
		Host.Contact(box.gameObject, GameObject.Find("Ground"), "OnCollisionEnter2D");
		Host.Contact(box.gameObject, bullet);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<WeaponCollectible>());
		Host.Contact(box.gameObject, GameObject.Find("Ground"), "OnCollisionEnter2D");
		Assert.Equal(LayerMask.NameToLayer("Inactive"), box.gameObject.layer);
		var treasures = UnityEngine.Object.FindObjectsOfType<WeaponCollectible>();
		Assert.Equal(3, treasures.Length);

		// Weapon 4 is forced so that collecting it sets the active weapon, saves it, shows its
		// speech line and sets the PouletText flag.
		treasures[0].weaponType = 4;
		Host.Frame();
		Touch(treasures[0].gameObject);
		Assert.Equal(4, player.activeWeapon);
		Assert.Equal(4, PlayerPrefs.GetInt("Weapon"));
		Assert.Equal("Momma always says, don't throw your chicken!", manager.speechText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("PouletText"));
	}

	[Fact]
	public void FourLettersGiveTheLevelBonusAndLives()
	{
		// Each of the four letters has a matching UI slot with the same index.
		Level("Level1", () =>
		{
			for (int i = 0; i < 4; i++)
			{
				var slot = Scenes.Obj("Sigi" + i, new Vector3(-8f + i, 4f, 0f), typeof(SigiBonusUI), typeof(Image), typeof(AudioSource)).GetComponent<SigiBonusUI>();
				slot.myIndex = i;
				slot.livesToGive = 3;
				slot.collectSpeed = 40f;
				slot.bonusSprite = new Sprite { name = "Letter" };
				var letter = Obj("Letter" + i, 2f + i, typeof(SigiCollectible), typeof(AudioSource), typeof(BoxCollider2D)).GetComponent<SigiCollectible>();
				letter.myIndex = i;
				letter.collectSpeed = 40f;
			}
		});
		// Each of the first three letters saves its own Sigi flag at once. After 0.5 s it adds one
		// to BonusCount and is removed. The level bonus stays 0 until the fourth.
		for (int i = 0; i < 3; i++)
		{
			Touch(GameObject.Find("Letter" + i));
			Assert.Equal(1, PlayerPrefs.GetInt("Sigi" + i));
			Run(0.5f);
			Assert.Equal(i + 1, PlayerPrefs.GetInt("BonusCount"));
			Assert.Null(GameObject.Find("Letter" + i));
		}
		Assert.Equal("Letter", GameObject.Find("Sigi0").GetComponent<Image>().sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("Level1SigiBonus"));
		Touch(GameObject.Find("Letter3"));
		Run(0.5f);
		Assert.True(manager.collected4Sigis.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1SigiBonus"));
		// With the fourth letter the level bonus is saved, the full-set sound plays, and the
		// slots' 3 lives raise 5 to 8. The slots are then removed.
		Run(4f);
		Assert.Equal(8, manager.currentLives);
		Assert.Null(GameObject.Find("Sigi3"));
	}

	/// <summary>
	/// Defines a main level with a bonus entrance and a bonus level whose exit swaps the sky
	/// objects for an inactive cave background.
	/// </summary>
	static void BonusLevels()
	{
		Host.Scene("Level3", () =>
		{
			var manager = Scenes.LevelBase();
			Scenes.Obj("CaveBonusEntranceLeft", new Vector3(10f, 0f, 0f));
			manager.bonusLevelEnter = Scenes.Obj("BonusLevelEnter", new Vector3(0f, 0f, 0f), typeof(BonusLevelEnter), typeof(BoxCollider2D));
			manager.bonusLevelEnter.GetComponent<BonusLevelEnter>().waitToLoad = 1f;
		});
		Host.Scene("Level3Bonus", () =>
		{
			Scenes.LevelBase().isBonusLevel = true;
			var exit = Scenes.Obj("BonusLevelExit", typeof(BonusLevelExit), typeof(BoxCollider2D)).GetComponent<BonusLevelExit>();
			exit.farBG = exit.middleBG = exit.closeBG = Scenes.Inactive(Scenes.Obj("CaveBackground"));
			exit.normalBackgroundClouds = exit.normalBackgroundMiddle = exit.normalBackgroundClose = Scenes.Obj("Sky");
		});
	}

	[Fact]
	public void BonusCaveIsEnteredAndLeftAtItsExit()
	{
		BonusLevels();
		Enter("Level3");
		var enter = GameObject.Find("BonusLevelEnter");
		// The entrance is created at x 0 but is expected at x 11, one unit right of
		// CaveBonusEntranceLeft at x 10.
		Assert.Equal(11f, enter.transform.position.x);
		manager.coinCount = 7;
		int daytime = manager.dayTime;
		Touch(enter);
		// Entering freezes the player and saves coins, lives, daytime and the level name, so the
		// bonus level can return to the same state. The load follows after waitToLoad, 1 s.
		Assert.False(player.canMove);
		Assert.Equal(7, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(5, PlayerPrefs.GetInt("Lives"));
		Assert.Equal(daytime, PlayerPrefs.GetInt("CurrentDaytime"));
		Assert.Equal("Level3", PlayerPrefs.GetString("CurrentLevel"));
		Run(1.1f);
		Assert.Equal("Level3Bonus", Scene);
		Host.Frame();
		// In the bonus level the inactive cave background is switched on and the sky is removed.
		Assert.True(GameObject.Find("CaveBackground").activeSelf);
		Assert.Null(GameObject.Find("Sky"));
		Find<LevelManager>().addBonusLife = 2;
		Host.Contact(Find<PlayerController>().gameObject, GameObject.Find("BonusLevelExit"));
		Assert.Equal(1, PlayerPrefs.GetInt("FromBonusLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("BonusCount"));
		Run(1.1f);
		Assert.Equal("Level3", Scene);
		Host.Frame();
		// Loading happened without Enter, so the static manager is reassigned here.
		manager = Find<LevelManager>();
		Assert.Equal(30f, Find<PlayerController>().transform.position.x);
		Assert.Equal(daytime, manager.dayTime);
		Assert.Null(GameObject.Find("BonusLevelEnter"));
		// After the return, the player starts at x 30, the saved daytime is restored, the entrance
		// is gone and FromBonusLevel is cleared.
		Assert.Equal(0, PlayerPrefs.GetInt("FromBonusLevel"));
	}

	[Fact]
	public void LevelEndSavesUnlocksAndLoadsTheMap()
	{
		Level0();
		manager.coinCount = 12;
		Touch(GameObject.Find("LevelEnd"));
		Assert.False(player.canMove);
		// Timeline after touching the level end: dance at 0.7 s, fart at 1.7 s, and at 2.3 s the
		// player runs at move speed with the fade showing. LevelSelect is loaded by 3.3 s with
		// progress saved and Level1 unlocked.
		Run(0.7f);
		Assert.True(player.myAnimator.GetBool("Dance"));
		Assert.True(Find<MusicController>().stingerMusic.isPlaying);
		Run(1f);
		Assert.True(player.myAnimator.GetBool("Fart"));
		Run(0.6f);
		Assert.Equal(player.moveSpeed, player.myRigidBody.velocity.x);
		Assert.True(manager.fadeOutScreen.activeSelf);
		Run(1f);
		Assert.Equal("LevelSelect", Scene);
		Assert.Equal(12, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(5, PlayerPrefs.GetInt("Lives"));
		Assert.Equal(0, PlayerPrefs.GetInt("LastPlayedLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level0Done"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentDaytime"));
	}

	[Fact]
	public void PauseStopsTimeAndLeavesTheLevel()
	{
		// Language 1 selects the French labels checked below.
		PlayerPrefs.SetInt("Language", 1);
		Level0();
		var pause = Find<PauseScreen>();
		// The levels button stays locked until Level0Done is saved.
		Assert.False(pause.levelsButton.interactable);
		Assert.Equal("Niveaux *", pause.levelsButton.GetComponentInChildren<Text>().text);
		Assert.Equal("Continuer", pause.continueButton.GetComponentInChildren<Text>().text);
		manager.currentLives = 3;
		Host.Key("Escape", true);
		Host.Frame();
		Host.Key("Escape", false);
		Assert.True(pause.thePauseScreen.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("Lives"));
		// Pausing saves lives at once, but the time scale only drops to 0 one frame later.
		Assert.Equal(1f, Time.timeScale);
		Host.Frame();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("ResumeButton", Find<UnityEngine.EventSystems.EventSystem>().currentSelectedGameObject.name);
		Host.Key("Escape", true);
		Host.Frame();
		Host.Key("Escape", false);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(pause.thePauseScreen.activeSelf);

		PlayerPrefs.SetInt("Level0Done", 1);
		Level("Level2");
		pause = Find<PauseScreen>();
		Assert.True(pause.levelsButton.interactable);
		pause.PauseGame();
		Host.Frame();
		Assert.True(Host.Press("LevelsButton"));
		Host.Frame();
		Assert.Equal("LevelSelect", Scene);
		// Leaving through the levels button restores the time scale to 1.
		Assert.Equal(1f, Time.timeScale);
		Host.Frame();
		Assert.False(Find<PauseScreen>().levelsButton.interactable);
		Find<PauseScreen>().QuitToMainMenu();
		Host.Frame();
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void DaytimeSignsAndSpeech()
	{
		// For each saved daytime 0 to 2, five loads of Level4 never repeat it. Level0 always uses
		// daytime 2.
		for (int saved = 0; saved < 3; saved++)
		{
			PlayerPrefs.SetInt("CurrentDaytime", saved);
			for (int i = 0; i < 5; i++)
			{
				Level("Level4");
				Assert.NotEqual(saved, manager.dayTime);
			}
		}
		Level("Level0");
		Assert.Equal(2, manager.dayTime);

		// Language 2 is used as the index into textToDisplay, picking "Geh" and "Hallo".
		PlayerPrefs.SetInt("Language", 2);
		Level("Level5", () =>
		{
			var sprite = Scenes.Obj("House", typeof(SpriteDaytime), typeof(SpriteRenderer)).GetComponent<SpriteDaytime>();
			sprite.mySprite = new[] { new Sprite { name = "Morning" }, new Sprite { name = "Day" }, new Sprite { name = "Night" } };
			var sign = Scenes.Obj("Sign", typeof(SignText)).GetComponent<SignText>();
			sign.theTextfield = Scenes.Label("SignLabel");
			sign.textToDisplay = new[] { "Go", "Va", "Geh", "Gei" };
			Scenes.Obj("Speech", new Vector3(1f, 0f, 0f), typeof(SpeechTextContent), typeof(BoxCollider2D)).GetComponent<SpeechTextContent>().textToDisplay = new[] { "Hi", "Salut", "Hallo", "Moien" };
		});
		Assert.Equal(new[] { "Morning", "Day", "Night" }[manager.dayTime], GameObject.Find("House").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Geh", GameObject.Find("SignLabel").GetComponent<Text>().text);
		Touch(GameObject.Find("Speech"));
		Assert.Equal("Hallo", manager.speechText.text);
		Host.Frame();
		Assert.Null(GameObject.Find("Speech"));
		// The speech text stays for between 2.7 s and 2.9 s, then is cleared to an empty string.
		Run(2.7f);
		Assert.Equal("Hallo", manager.speechText.text);
		Run(0.2f);
		Assert.Equal("", manager.speechText.text);
	}
}
