using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class BossTests : World
{
	static PlayerController player;
	static LevelManager manager;

	public BossTests()
	{
		Advertisement.ready = true;
		Advertisement.nextResult = ShowResult.Finished;
	}

	static void Level(string name, Action extra)
	{
		Load(name, () => { Scenes.LevelBase(); Scenes.Obj("ZombieSpawner", new Vector3(20f, 0f, 0f)); Scenes.Obj("WitchSpawner", new Vector3(20f, 5f, 0f)); extra(); });
		Host.Frame();
		player = UnityEngine.Object.FindObjectOfType<PlayerController>();
		manager = UnityEngine.Object.FindObjectOfType<LevelManager>();
	}

	static string[] Lines(string line) { return new[] { line + " en", line + " fr", line + " de", line + " lu" }; }

	static GameObject Bullet()
	{
		var bullet = Obj("PlayerBullet", 0f, typeof(BulletController), typeof(Rigidbody2D), typeof(BoxCollider2D));
		bullet.tag = "Bullet";
		bullet.GetComponent<BulletController>().damageToGive = 15;
		bullet.GetComponent<BulletController>().particlesBlast = Scenes.Prefab("BulletBlast");
		return bullet;
	}

	/// <summary>The parts every boss has: hearts, death effects, the huge bullet and the level end.</summary>
	static void Boss(object boss)
	{
		var type = boss.GetType();
		for (int i = 1; i <= 10; i++) type.GetField("heart" + i).SetValue(boss, Scenes.Obj("BossHeart" + i, typeof(Image)).GetComponent<Image>());
		type.GetField("heartFull").SetValue(boss, new Sprite { name = "Full" });
		type.GetField("heartEmpty").SetValue(boss, new Sprite { name = "Empty" });
		foreach (var name in new[] { "deathParticles", "hitParticles", "bossExplosion", "bossBlast", "bossParts" })
			type.GetField(name).SetValue(boss, Scenes.Prefab(name));
		type.GetField("thunderPanel").SetValue(boss, Scenes.Inactive(Scenes.Obj("BossThunder")));
		type.GetField("hugeBullet").SetValue(boss, Scenes.Inactive(Scenes.Obj("HugeBullet")));
		type.GetField("numberOfExplosions").SetValue(boss, 8);
		type.GetField("timeBetweenExplosions").SetValue(boss, 0.3f);
		type.GetField("firstTextToDisplay").SetValue(boss, Lines("boss first"));
		type.GetField("secondTextToDisplay").SetValue(boss, Lines("boss second"));
		var end = Scenes.Inactive(Scenes.Obj("BossLevelEnd", typeof(BossLevelEnd), typeof(LevelEndSettings), typeof(BoxCollider2D)));
		end.GetComponent<BossLevelEnd>().waitToFart = 0.5f;
		end.GetComponent<BossLevelEnd>().waitToMove = 0.5f;
		end.GetComponent<BossLevelEnd>().waitToLoad = 0.5f;
		end.GetComponent<LevelEndSettings>().levelToLoad = "LevelSelect";
		type.GetField("bossLevelEnd").SetValue(boss, end);
	}

	/// <summary>A cutscene's four lines, bossUI and (where it has one) respawn point.</summary>
	static void CutScene(object cutscene)
	{
		var type = cutscene.GetType();
		type.GetField("firstTextToDisplay").SetValue(cutscene, Lines("first"));
		type.GetField("secondTextToDisplay").SetValue(cutscene, Lines("second"));
		type.GetField("thirdTextToDisplay").SetValue(cutscene, Lines("third"));
		type.GetField("bossUI").SetValue(cutscene, Scenes.Inactive(Scenes.Obj("BossUI")));
		var respawn = type.GetField("respawnPosition");
		if (respawn != null) respawn.SetValue(cutscene, Scenes.Obj("BossRespawn", new Vector3(-3f, 0f, 0f)).transform);
	}

	/// <summary>Touches the cutscene and waits out its ad and three lines (11 s).</summary>
	static void SitThroughCutScene(string name)
	{
		Host.Contact(GameObject.Find(name), player.gameObject);
		Run(11.1f);
	}

	/// <summary>Runs the boss's death sequence and the level end to the map.</summary>
	static void DiesAndEndsTheLevel(string scene, string levelNumber)
	{
		Assert.True(player.invincible && !player.canMove);
		Assert.True(GameObject.Find("HugeBullet").activeSelf);
		Run(4f);
		Assert.True(Count("bossExplosion") >= 7);
		Assert.Equal(1, Count("bossBlast"));
		Assert.NotNull(GameObject.Find("BossLevelEnd"));
		Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Host.Contact(GameObject.Find("BossLevelEnd"), player.gameObject);
		Run(0.7f);
		Assert.Equal(1, PlayerPrefs.GetInt("Level" + levelNumber + "SigiBonus"));
		Assert.Equal(int.Parse(levelNumber), PlayerPrefs.GetInt("LastPlayedLevel"));
		Assert.True(player.myAnimator.GetBool("Dance"));
		Run(1.6f);
		Assert.Equal("LevelSelect", Scene);
	}

	static JeanController Jean()
	{
		var jean = Obj("Jean", 10f, typeof(JeanController), typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer), typeof(AudioSource), typeof(ShakeCameraController), typeof(BoxCollider2D)).GetComponent<JeanController>();
		Boss(jean);
		jean.myHealth = 100;
		jean.moveSpeed = 5f;
		jean.breakTime = 1f;
		jean.flashLength = 0.1f;
		jean.elasticSound = Scenes.Sound("Elastic");
		jean.stoneSound = Scenes.Sound("Stone");
		jean.bulletSpawnTransform = jean.transform;
		jean.myBullet = Scenes.Prefab("JeanBullet");
		jean.zombie = Scenes.Prefab("JeanZombie");
		jean.skeleton = Scenes.Prefab("JeanSkeleton");
		var cutscene = Obj("BossCutScene", 5f, typeof(BossCutScene), typeof(BoxCollider2D)).GetComponent<BossCutScene>();
		CutScene(cutscene);
		cutscene.leftBounds = Scenes.Inactive(Scenes.Obj("LeftBounds"));
		cutscene.cutsceneFollowAhead = 4f;
		cutscene.cutsceneSmoothing = 2f;
		return jean;
	}

	[Fact]
	public void FirstBossCutsceneFightDeathAndLevelEnd()
	{
		PlayerPrefs.SetInt("Language", 1);
		Level("Level5", () => Jean());
		var jean = Find<JeanController>();
		Host.Contact(GameObject.Find("BossCutScene"), player.gameObject);
		Assert.False(player.canMove);
		Assert.Equal(new Vector3(-3f, 0f, 0f), player.respawnPosition);
		Assert.Equal(4f, Find<CameraController>().followAhead);
		Run(2.1f);
		Assert.True(Find<MusicController>().levelMusic[manager.dayTime].isPlaying);
		Assert.Equal("first fr", manager.speechText.text);
		Run(3f);
		Assert.Equal("second fr", manager.speechText.text);
		Run(3f);
		Assert.Equal("third fr", manager.speechText.text);
		Assert.False(jean.isAlive);
		Run(3f);
		Assert.True(player.canMove);
		Assert.True(jean.isAlive && jean.myAnimator.GetBool("Run"));
		Assert.True(GameObject.Find("BossUI").activeSelf);
		Assert.Null(GameObject.Find("BossCutScene"));
		Assert.Equal(1f, Find<CameraController>().initialSmoothing);
		Host.Frame();
		Assert.Equal(5f, jean.GetComponent<Rigidbody2D>().velocity.x);

		Host.Contact(jean.gameObject, Bullet());
		Assert.Equal(100, jean.myHealth);
		var wall = Tagged("Wall", "Wall");
		Host.Contact(jean.gameObject, wall);
		Assert.True(jean.myAnimator.GetBool("Crash"));
		Run(0.6f);
		Host.Contact(jean.gameObject, Bullet());
		Assert.Equal(85, jean.myHealth);
		Assert.Equal("Empty", jean.heart10.sprite.name);
		Run(3.5f);
		Assert.Equal(1, Count("JeanBullet"));
		Assert.Equal(5.5f, jean.moveSpeed, 3);
		Assert.Equal(-1f, jean.transform.localScale.x);
		Host.Contact(jean.gameObject, Bullet());
		Assert.Equal(85, jean.myHealth);
		for (int crash = 2; crash <= 3; crash++)
		{
			Host.Contact(jean.gameObject, wall);
			Run(4.1f);
		}
		Assert.Equal(1, Count("JeanZombie"));
		Assert.Equal(0, Count("JeanSkeleton"));

		jean.myHealth = 10;
		Host.Contact(jean.gameObject, wall);
		Run(0.6f);
		Host.Contact(jean.gameObject, Bullet());
		Assert.False(jean.isAlive);
		DiesAndEndsTheLevel("Level5", "5");
	}

	[Fact]
	public void AdResultsDecideWhetherTheBossFightStarts()
	{
		Advertisement.nextResult = ShowResult.Skipped;
		Level("Level5", () => Jean());
		Host.Contact(GameObject.Find("BossCutScene"), player.gameObject);
		Host.Frame();
		Assert.Equal("LevelSelect", Scene);

		Advertisement.nextResult = ShowResult.Failed;
		Level("Level10", () => Kolles());
		Host.Contact(GameObject.Find("KollesCutScene"), player.gameObject);
		Host.Frame();
		Assert.Equal("LevelSelect", Scene);

		Advertisement.nextResult = ShowResult.Skipped;
		Level("Level10", () => Kolles());
		SitThroughCutScene("KollesCutScene");
		Assert.True(Find<KollesController>().isAlive);
		Assert.True(Find<CameraController>().leaveSpaceOnRight);

		Advertisement.ready = false;
		Level("Level5", () => Jean());
		SitThroughCutScene("BossCutScene");
		Assert.True(Find<JeanController>().isAlive && player.canMove);
		Level("Level10", () => Kolles());
		SitThroughCutScene("KollesCutScene");
		Assert.True(Find<KollesController>().isAlive && player.canMove);
		Level("Level15", () => FireCoach());
		SitThroughCutScene("FireCoachCutScene");
		Assert.True(Find<FireCoachController>().isAlive && Find<FireCoachController>().reversing);
		Assert.Equal(Find<CameraController>().initialFollowAhead, Find<CameraController>().followAhead);
	}

	static KollesController Kolles()
	{
		var kolles = Obj("Kolles", 10f, typeof(KollesController), typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer), typeof(ShakeCameraController), typeof(BoxCollider2D)).GetComponent<KollesController>();
		Boss(kolles);
		kolles.myHealth = 100;
		kolles.moveSpeed = 4f;
		kolles.breakTime = 0.5f;
		kolles.minBreakTime = 0.3f;
		kolles.flashLength = 0.1f;
		kolles.leftMax = Obj("KollesLeft", 8f).transform;
		kolles.rightMax = Obj("KollesRight", 12f).transform;
		kolles.bulletSpawnTransform = kolles.transform;
		kolles.myBullet = Scenes.Prefab("Chip", typeof(ChipSingleBullet), typeof(Rigidbody2D), typeof(BoxCollider2D));
		kolles.myBullet.GetComponent<ChipSingleBullet>().moveSpeed = 3f;
		kolles.myBullet.GetComponent<ChipSingleBullet>().particlesBlast = Scenes.Prefab("ChipBurst");
		kolles.trippleChips = Scenes.Prefab("Chips", typeof(ChipTrippleBullet), typeof(Rigidbody2D), typeof(BoxCollider2D));
		kolles.trippleChips.GetComponent<ChipTrippleBullet>().moveSpeedX = -7f;
		kolles.trippleChips.GetComponent<ChipTrippleBullet>().moveSpeedY = 4f;
		kolles.trippleChips.GetComponent<ChipTrippleBullet>().particlesBlast = Scenes.Prefab("ChipBurst");
		kolles.saltParticles = Scenes.Prefab("Salt");
		kolles.witch = Scenes.Prefab("KollesWitch");
		var left = Obj("LeftGround", 6f, typeof(KollesMovingGrounds), typeof(AudioSource)).GetComponent<KollesMovingGrounds>();
		var right = Obj("RightGround", 14f, typeof(KollesMovingGrounds)).GetComponent<KollesMovingGrounds>();
		right.transform.position = new Vector3(14f, 5f, 0f);
		right.myIndex = 1;
		left.speed = right.speed = 10f;
		kolles.leftGround = left;
		kolles.rightGround = right;
		CutScene(Obj("KollesCutScene", 5f, typeof(KollesCutScene), typeof(BoxCollider2D)).GetComponent<KollesCutScene>());
		return kolles;
	}

	[Fact]
	public void SecondBossPatrolsShootsChipsSwapsGroundsAndDies()
	{
		Level("Level10", () => Kolles());
		var kolles = Find<KollesController>();
		SitThroughCutScene("KollesCutScene");
		Assert.True(kolles.isAlive);
		Assert.Equal("BossUI", GameObject.Find("BossUI").name);
		player.transform.position = new Vector3(0f, -2f, 0f);
		Run(1.5f);
		Assert.InRange(kolles.transform.position.x, 7.5f, 12.5f);
		Assert.Equal(1f, Find<CameraController>().verticalOffset);

		var left = kolles.leftGround;
		Host.Contact(kolles.gameObject, Bullet());
		Assert.Equal(96, kolles.myHealth);
		Assert.True(left.changePosition);
		Run(0.1f);
		Assert.Equal(1, Count("Chip"));
		var chip = GameObject.Find("Chip(Clone)");
		Assert.True(chip.GetComponent<Rigidbody2D>().velocity.x < 0f && chip.GetComponent<Rigidbody2D>().velocity.y > 0f);
		Host.Contact(kolles.gameObject, Bullet());
		Assert.Equal(92, kolles.myHealth);
		Run(1f);
		Assert.Equal(new Vector3(6f, 5f, 0f), left.transform.position);
		Assert.Equal(new Vector3(14f, 0f, 0f), kolles.rightGround.transform.position);
		Host.Contact(chip, player.gameObject);
		Host.Frame();
		Assert.Equal(1, Count("Chip"));

		player.transform.position = new Vector3(0f, 1f, 0f);
		Run(1f);
		var chips = GameObject.Find("Chips(Clone)");
		Assert.Equal(-7f, chips.GetComponent<Rigidbody2D>().velocity.x);
		Host.Contact(chips, Tagged("Wall", "Wall"));
		for (int volley = 2; volley <= 8; volley++) Run(0.75f);
		Assert.Equal(1, Count("KollesWitch"));

		player.transform.position = new Vector3(0f, -2f, 0f);
		kolles.myHealth = 4;
		Host.Contact(kolles.gameObject, Bullet());
		Assert.False(kolles.isAlive);
		Run(1f);
		Assert.Equal(0f, left.transform.position.y, 3);
		DiesAndEndsTheLevel("Level10", "10");
	}

	static FireCoachController FireCoach()
	{
		var coach = Obj("FireCoach", 10f, typeof(FireCoachController), typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer), typeof(AudioSource), typeof(ShakeCameraController), typeof(BoxCollider2D)).GetComponent<FireCoachController>();
		Boss(coach);
		coach.myHealth = 100;
		coach.maxMoveSpeed = 6f;
		coach.reverseSpeed = 2f;
		coach.speedUpSpeed = 0.5f;
		coach.breakTime = 0.5f;
		coach.timeBetweenShots = 0.5f;
		coach.leftMax = Obj("CoachLeft", 4f).transform;
		coach.rightMax = Obj("CoachRight", 12f).transform;
		coach.kschtSound = Scenes.Sound("Kscht");
		coach.reverseSound = Scenes.Sound("Reverse");
		coach.theParticleSystem = Scenes.Obj("Smoke", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		coach.zombie = Scenes.Prefab("CoachZombie");
		coach.skeleton = Scenes.Prefab("CoachSkeleton");
		var chimney = Obj("Chimney", 10f, typeof(ChimneyController), typeof(Animator), typeof(SpriteRenderer), typeof(BoxCollider2D)).GetComponent<ChimneyController>();
		chimney.bulletSpawner = chimney.transform;
		chimney.bulletForce = 3f;
		chimney.bulletHarm = 10;
		chimney.flashLength = 0.1f;
		chimney.hitParticles = Scenes.Prefab("ChimneyHit");
		chimney.chimneyBullet = Scenes.Prefab("CoachFire", typeof(FireCoachBullet), typeof(Rigidbody2D), typeof(BoxCollider2D));
		chimney.chimneyBullet.GetComponent<FireCoachBullet>().particlesBlast = Scenes.Prefab("FireBurst");
		CutScene(Obj("FireCoachCutScene", 5f, typeof(FireCoachCutScene), typeof(BoxCollider2D)).GetComponent<FireCoachCutScene>());
		return coach;
	}

	[Fact]
	public void ThirdBossReversesChargesFiresFromTheChimneyAndDies()
	{
		Level("Level15", () => FireCoach());
		var coach = Find<FireCoachController>();
		var chimney = Find<ChimneyController>();
		SitThroughCutScene("FireCoachCutScene");
		Assert.True(coach.reversing);
		Host.Frame();
		Assert.Equal(2f, coach.GetComponent<Rigidbody2D>().velocity.x);
		Assert.True(coach.reverseSound.isPlaying);
		Run(1.5f);
		Assert.True(Count("CoachFire") >= 1);
		var fire = GameObject.Find("CoachFire(Clone)");
		Assert.True(fire.GetComponent<Rigidbody2D>().velocity.x < 0f);
		Host.Contact(fire, GameObject.Find("Ground"));
		Run(1.1f);
		Assert.False(coach.reversing);
		Assert.True(coach.forward);
		Assert.Equal(0.3f, coach.timeBetweenShots, 3);
		Assert.True(coach.GetComponent<Rigidbody2D>().velocity.x < -3f);
		Assert.Equal(6f, coach.theParticleSystem.startSpeed);
		Assert.True(coach.kschtSound.isPlaying);
		Run(3f);
		Assert.True(coach.reversing || coach.transform.position.x <= 4.5f);

		Host.Contact(chimney.gameObject, Bullet());
		Assert.Equal(90, coach.myHealth);
		Assert.Equal(0f, chimney.GetComponent<SpriteRenderer>().color.g);
		Assert.Equal(1, Count("ChimneyHit"));
		coach.myHealth = 10;
		Host.Contact(chimney.gameObject, Bullet());
		Host.Frame();
		Assert.False(coach.isAlive);
		DiesAndEndsTheLevel("Level15", "15");
		Assert.True(coach == null);
	}

	[Fact]
	public void BossBulletsFlyTheWayTheHulkFaces()
	{
		Level("Level20", () => { });
		var hulk = Obj("Hulk", 10f, typeof(HulkController));
		hulk.transform.localScale = new Vector3(-1f, 1f, 1f);
		var fist = Obj("Fist", 10f, typeof(BossFistBullet), typeof(Rigidbody2D), typeof(BoxCollider2D)).GetComponent<BossFistBullet>();
		fist.moveSpeedX = 8f;
		fist.particlesBlast = Scenes.Prefab("FistBurst");
		var fart = Obj("Fart", 10f, typeof(BossFartBullet), typeof(Rigidbody2D), typeof(BoxCollider2D)).GetComponent<BossFartBullet>();
		fart.moveSpeedX = 5f;
		fart.moveSpeedY = 3f;
		fart.particlesBlast = Scenes.Prefab("FartBurst");
		Host.Frame();
		var fistBody = fist.GetComponent<Rigidbody2D>();
		Assert.InRange(fistBody.velocity.x, -8.8f, -7.2f);
		Assert.Equal(0f, fistBody.velocity.y);
		Assert.Equal(-480f, fistBody.angularVelocity);
		var fartBody = fart.GetComponent<Rigidbody2D>();
		Assert.InRange(fartBody.velocity.x, -5.5f, -4.5f);
		Assert.InRange(fartBody.velocity.y, 2.7f, 3.3f);
		Assert.InRange(fartBody.angularVelocity, -360f, 360f);
		var ground = GameObject.Find("Ground");
		Host.Contact(fist.gameObject, ground);
		Host.Frame();
		Assert.True(fist != null);
		Host.Contact(fist.gameObject, player.gameObject);
		Host.Contact(fart.gameObject, Tagged("Wall", "Wall"));
		Host.Frame();
		Assert.True(fist == null && fart == null);
		Assert.Equal(1, Count("FistBurst"));
		Assert.Equal(1, Count("FartBurst"));
	}

	[Fact]
	public void FinalCutsceneSendsMelusinaDivingAndTheCameraToItsEnd()
	{
		PlayerPrefs.SetInt("Language", 2);
		Level("Level20", () =>
		{
			var cutscene = Obj("CutScene", 5f, typeof(CutScene), typeof(AudioSource), typeof(BoxCollider2D)).GetComponent<CutScene>();
			cutscene.firstTextToDisplay = Lines("first");
			cutscene.secondTextToDisplay = Lines("second");
			cutscene.thirdTextToDisplay = Lines("third");
			cutscene.cutsceneFollowAhead = 1f;
			cutscene.cutsceneSmoothing = 1f;
			cutscene.platform = Obj("Platform", 8f);
			Obj("Melusina", 12f, typeof(MelusinaController), typeof(Animator), typeof(AudioSource));
			var attached = Obj("MelusinaAttached", 12f, typeof(MelusinaAttached), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D)).GetComponent<MelusinaAttached>();
			attached.cameraEndPosition = Obj("CameraEnd", 40f).transform;
			attached.splash = Scenes.Prefab("Splash");
		});
		Assert.Null(GameObject.Find("Platform"));
		var camera = Find<CameraController>();
		Host.Contact(GameObject.Find("CutScene"), player.gameObject);
		Assert.False(player.canMove);
		Assert.Equal(1f, camera.followAhead);
		Run(2.1f);
		Assert.Equal("first de", manager.speechText.text);
		Run(6f);
		Assert.True(player.myAnimator.GetBool("Fart"));
		Run(0.2f);
		Assert.True(Find<MelusinaController>().GetComponent<Animator>().GetBool("IsDiving"));
		Assert.False(Find<MelusinaController>().isDiving);
		Run(3.5f);
		Assert.Equal("third de", manager.speechText.text);
		Assert.True(player.canMove);
		Assert.Equal(camera.initialFollowAhead, camera.followAhead);
		Assert.NotNull(GameObject.Find("Platform"));
		Assert.Null(GameObject.Find("CutScene"));

		var attachedMelusina = Find<MelusinaAttached>();
		Assert.True(attachedMelusina.GetComponent<Animator>().GetBool("Left"));
		manager.thunderPanel.SetActive(true);
		attachedMelusina.Dive();
		Assert.False(manager.thunderPanel.activeSelf);
		Assert.Equal(new Vector2(8f, 10f).y, attachedMelusina.GetComponent<Rigidbody2D>().velocity.y);
		Assert.True(attachedMelusina.GetComponent<Animator>().GetBool("Dive"));
		Run(10f);
		Assert.Equal(40f, camera.transform.position.x, 1);
		Host.Contact(attachedMelusina.gameObject, Tagged("Water", "Water"));
		Assert.Equal(1, Count("Splash"));
	}

	[Fact]
	public void GameWonShowsTheScoreAndGoesBackToTheMenu()
	{
		PlayerPrefs.SetInt("Language", 3);
		PlayerPrefs.SetInt("Lives", 25);
		for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("Level" + i + "SigiBonus", 1);
		Load("GameWon", () =>
		{
			var stats = Scenes.Obj("GameWon", typeof(CalculateGamePercentage), typeof(GameWon), typeof(AudioSource));
			stats.GetComponent<CalculateGamePercentage>().numberOfLevels = 8f;
			stats.GetComponent<CalculateGamePercentage>().percentageText = Scenes.Label("Percentage");
			var won = stats.GetComponent<GameWon>();
			won.scoreTextUI = Scenes.Label("Score");
			won.buttonText = Scenes.Label("ButtonText");
			won.blackPanel = Scenes.Inactive(Scenes.Obj("BlackPanel", typeof(Animator)));
			won.blackPanelFade = won.blackPanel.GetComponent<Animator>();
			Scenes.Obj("FireWorksSpawner", typeof(FireWorksSpawner)).GetComponent<FireWorksSpawner>().fireWorks = Scenes.Prefab("Rocket");
		});
		Host.Frame();
		Assert.Equal("Däi Score ass", GameObject.Find("Score").GetComponent<Text>().text);
		Assert.Equal("Haaptmenü", GameObject.Find("ButtonText").GetComponent<Text>().text);
		Assert.Equal("40%", GameObject.Find("Percentage").GetComponent<Text>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
		Find<GameWon>().BackToMainMenu();
		Assert.True(GameObject.Find("BlackPanel").GetComponent<Animator>().GetBool("Fade"));
		Run(0.9f);
		Assert.Equal("GameWon", Scene);
		Run(0.2f);
		Assert.Equal("MainMenu", Scene);

		for (int i = 0; i < 8; i++) PlayerPrefs.SetInt("Level" + i + "SigiBonus", 1);
		Host.Load("GameWon");
		Host.Frame();
		Assert.Equal("100%", GameObject.Find("Percentage").GetComponent<Text>().text);
	}

	[Fact]
	public void MusicFollowsTheDaytimeAndTheGame()
	{
		Level("Level6", () => { });
		var music = Find<MusicController>();
		var day = music.levelMusic[manager.dayTime];
		Assert.True(day.isPlaying);
		Assert.Single(Array.FindAll(music.levelMusic, m => m.isPlaying));
		music.PauseLevelMusic();
		Assert.False(day.isPlaying);
		music.UnPauseLevelMusic();
		Assert.True(day.isPlaying);
		music.SetVolumeLow();
		Assert.Equal(0.4f, day.volume);
		music.StopLevelMusic();
		music.SwitchMusics();
		music.PlayLevelMusic();
		Assert.True(music.alternativeLevelMusic.isPlaying);
		music.SetVolumeLow();
		Assert.Equal(0.4f, music.alternativeLevelMusic.volume);

		Load("Level7", () => { Scenes.LevelBase().GetComponent<LevelManager>(); });
		Find<MusicController>().useDayTime = false;
		Host.Frame();
		Assert.True(Find<MusicController>().levelMusic[0].isPlaying);
		Load("Level0", Scenes.Level0);
		Host.Frame();
		Host.Contact(GameObject.Find("LevelEnd"), Find<PlayerController>().gameObject);
		Run(0.6f);
		Assert.True(Find<MusicController>().stingerMusic.isPlaying);
		Assert.False(Find<MusicController>().levelMusic[2].isPlaying);
	}
}
