using System;
using UnityEngine;
using Xunit;

public class EnemyTests : World
{
	static PlayerController player;

	/// <summary>A level with the player at the origin and what the test adds, one frame run.</summary>
	static void Level(Action extra)
	{
		Load("Level2", () => { Scenes.LevelBase(); extra(); });
		Host.Frame();
		player = UnityEngine.Object.FindObjectOfType<PlayerController>();
	}

	static GameObject Obj(string name, float x, params Type[] components) { return Scenes.Obj(name, new Vector3(x, 0f, 0f), components); }

	static GameObject Tagged(string name, string tag, float x = 0f)
	{
		var go = Obj(name, x, typeof(BoxCollider2D));
		go.tag = tag;
		return go;
	}

	static int Count(string name)
	{
		int n = 0;
		foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>()) if (go.name == name + "(Clone)") n++;
		return n;
	}

	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>A moving body, its holder and two inactive body parts, as the walking enemies have.</summary>
	static GameObject[] Body(string name, float x)
	{
		var body = Obj(name + "Body", x, typeof(Rigidbody2D), typeof(BoxCollider2D));
		var holder = Obj(name + "Holder", x);
		return new[] { body, holder, Scenes.Inactive(Obj(name + "Part", x)), Scenes.Inactive(Obj(name + "Part", x)) };
	}

	[Fact]
	public void WalkersPatrolAndBurstIntoPartsWhenTheirBodyIsGone()
	{
		Level(() => { });
		var basic = Obj("Basic", 5f, typeof(EnemyBasic), typeof(Rigidbody2D)).GetComponent<EnemyBasic>();
		basic.moveSpeed = 2f;
		basic.leftPoint = Obj("L", 4f).transform;
		basic.rightPoint = Obj("R", 6f).transform;
		Run(0.3f);
		Assert.True(basic.transform.position.x < 5f);
		Assert.Equal(-1f, basic.transform.localScale.x);
		Run(0.5f);
		Assert.True(basic.movingRight);
		Assert.Equal(1f, basic.transform.localScale.x);

		var parts = Body("Zombie", 10f);
		var zombie = Obj("Zombie", 10f, typeof(ZombieController)).GetComponent<ZombieController>();
		zombie.zombieToMove = parts[0];
		zombie.zombieToMoveRigidBody = parts[0].GetComponent<Rigidbody2D>();
		zombie.zombieHolder = parts[1];
		zombie.bodyParts = new[] { parts[2], parts[3] };
		zombie.leftPoint = Obj("ZL", 9f).transform;
		zombie.rightPoint = Obj("ZR", 11f).transform;
		zombie.moveSpeed = 1f;
		zombie.movingRight = true;
		zombie.particleBlast = Scenes.Prefab("Blast");
		zombie.coin = Scenes.Prefab("DropCoin");
		Run(1.5f);
		Assert.False(zombie.movingRight);
		Assert.Equal(parts[0].transform.position, parts[1].transform.position);
		Assert.Equal(-1f, parts[1].transform.localScale.x);
		UnityEngine.Object.Destroy(parts[0]);
		Run(0.1f);
		Assert.True(parts[2].activeSelf && parts[3].activeSelf);
		Assert.Equal(-1f, parts[2].transform.localScale.x);
		Assert.Equal(1, Count("Blast"));
		Assert.False(zombie.isAlive);
	}

	[Fact]
	public void EnemyHealthTakesDamageKnocksBackOnceAndDies()
	{
		Level(() => { });
		var enemy = Obj("Enemy", 3f, typeof(EnemyHealthController), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(BoxCollider2D)).GetComponent<EnemyHealthController>();
		enemy.myHealth = 7;
		enemy.knockBackForce = 10f;
		enemy.flashLength = 0.2f;
		enemy.deathParticles = Scenes.Prefab("Death");
		enemy.hitParticles = Scenes.Prefab("Hit");
		enemy.bigCoin = Scenes.Prefab("BigCoin");
		Host.Frame();
		var bullet = Obj("Bullet", 2f, typeof(BulletController), typeof(Rigidbody2D), typeof(BoxCollider2D));
		bullet.tag = "Bullet";
		bullet.GetComponent<BulletController>().damageToGive = 1;
		var body = enemy.GetComponent<Rigidbody2D>();
		Host.Contact(enemy.gameObject, bullet);
		Assert.Equal(6, enemy.myHealth);
		Assert.Equal(1, Count("Hit"));
		Assert.Equal(1.2f, body.velocity.x, 3);
		Assert.Equal(0.2f, body.velocity.y, 3);
		Assert.Equal(0f, enemy.GetComponent<SpriteRenderer>().color.g);
		Host.Contact(enemy.gameObject, bullet);
		Assert.Equal(1.2f, body.velocity.x, 3);
		Run(0.3f);
		Assert.Equal(1f, enemy.GetComponent<SpriteRenderer>().color.g);
		body.velocity = new Vector2(0f, 0f);
		Host.Contact(enemy.gameObject, Tagged("Rock", "Rock"));
		Assert.Equal(0, enemy.myHealth);
		Assert.Equal(1, Count("Death"));
		Host.Frame();
		Assert.True(enemy == null);
	}

	[Fact]
	public void StompSpidersBatsCatsAndFish()
	{
		Level(() => { });
		var stomped = Tagged("Stomped", "Enemy", 0f);
		player.myRigidBody.velocity = new Vector2(1f, -3f);
		Host.Frame();
		Host.Contact(player.stompBox, stomped);
		Assert.Equal(10f, player.myRigidBody.velocity.y);
		Host.Frame();
		Assert.True(stomped == null);
		player.transform.position = Vector3.zero;
		player.myRigidBody.velocity = new Vector2(0f, 0f);

		var spiderBody = Obj("SpiderBody", 5f, typeof(Rigidbody2D), typeof(BoxCollider2D));
		var spider = Obj("Spider", 5f, typeof(SpiderController), typeof(BoxCollider2D)).GetComponent<SpiderController>();
		spider.spiderToMove = spiderBody;
		spider.spiderToMoveRigidBody = spiderBody.GetComponent<Rigidbody2D>();
		spider.partsHolder = Obj("SpiderParts", 5f);
		spider.bodyParts = new[] { Scenes.Inactive(Obj("Leg", 5f)) };
		spider.particleBlast = Scenes.Prefab("Blast");
		spider.moveSpeed = 1f;
		var turn = Obj("Turn", 5f, typeof(ChangeDirection), typeof(BoxCollider2D)).GetComponent<ChangeDirection>();
		turn.myParent = spider;
		Run(0.2f);
		Assert.Equal(5f, spiderBody.transform.position.x);
		Host.Contact(spider.gameObject, player.gameObject);
		Run(0.2f);
		Assert.True(spiderBody.GetComponent<Rigidbody2D>().velocity.x < 0f);
		Assert.Equal(spiderBody.transform.position, spider.partsHolder.transform.position);
		Host.Contact(turn.gameObject, Tagged("Wall", "Wall"));
		Host.Frame();
		Assert.True(spiderBody.GetComponent<Rigidbody2D>().velocity.x > 0f);
		Assert.Equal(-1f, turn.transform.localScale.x);
		UnityEngine.Object.Destroy(spiderBody);
		Run(0.1f);
		Assert.True(spider.bodyParts[0].activeSelf);

		var batBody = Obj("BatBody", 8f, typeof(Rigidbody2D));
		var bat = Obj("Bat", 8f, typeof(BatController), typeof(AudioSource)).GetComponent<BatController>();
		bat.batToMoveRigidBody = batBody.GetComponent<Rigidbody2D>();
		bat.batToMoveAnim = Scenes.Obj("BatAnim", typeof(Animator)).GetComponent<Animator>();
		bat.batHolder = Obj("BatHolder", 8f);
		bat.bodyParts = new[] { Scenes.Inactive(Obj("Wing", 8f)) };
		bat.particleBlast = Scenes.Prefab("Blast");
		bat.moveSpeed = 3f;
		bat.wakeUpDistance = 6f;
		Run(0.2f);
		Assert.False(bat.active);
		player.transform.position = new Vector3(3f, 0f, 0f);
		Run(0.5f);
		Assert.True(bat.awake && bat.batToMoveAnim.GetBool("Awake"));
		Assert.True(batBody.transform.position.x < 8f);
		Assert.Equal(-1f, batBody.transform.localScale.x);
		UnityEngine.Object.Destroy(batBody);
		Run(0.1f);
		Assert.True(bat.bodyParts[0].activeSelf);

		player.transform.position = Vector3.zero;
		var cat = Obj("Cat", 3f, typeof(CatController), typeof(Animator), typeof(Rigidbody2D), typeof(AudioSource)).GetComponent<CatController>();
		cat.jumpForceX = 4f;
		cat.jumpForceY = 6f;
		cat.awakeDistance = 2f;
		cat.timeBetweenAwakes = 1f;
		cat.miawSound = Scenes.Sound("Miaw");
		cat.GetComponent<Rigidbody2D>().isKinematic = true;
		Run(0.2f);
		Assert.Equal(0f, cat.GetComponent<Rigidbody2D>().velocity.y);
		cat.transform.position = new Vector3(1.5f, 0f, 0f);
		Host.Frame();
		Assert.True(cat.miawSound.isPlaying);
		Assert.False(cat.GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(cat.GetComponent<Rigidbody2D>().velocity.x < 0f && cat.GetComponent<Rigidbody2D>().velocity.y > 0f);
		Assert.Equal(1f, cat.transform.localScale.x);

		var fish = Obj("Fish", 1f, typeof(FishController), typeof(Rigidbody2D), typeof(AudioSource), typeof(BoxCollider2D)).GetComponent<FishController>();
		fish.transform.position = new Vector3(1f, -2f, 0f);
		fish.distanceToAwake = 4f;
		fish.forceY = 12f;
		fish.timeBetweenJumps = 2f;
		fish.splashParticle = Scenes.Prefab("Splash");
		fish.burstParticle = Scenes.Prefab("Burst");
		Host.Frame();
		Host.Frame();
		Assert.True(fish.GetComponent<Rigidbody2D>().velocity.y > 10f);
		Assert.Equal(LayerMask.NameToLayer("Enemies"), fish.gameObject.layer);
		Assert.True(fish.GetComponent<AudioSource>().isPlaying);
		fish.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -12f);
		fish.transform.position = new Vector3(1f, -3f, 0f);
		Host.Frame();
		Assert.Equal(-2f, fish.transform.position.y);
		Host.Contact(fish.gameObject, Tagged("Water", "Water"));
		Assert.Equal(1, Count("Splash"));
	}

	[Fact]
	public void GhostsAndWitchesPatrolAboveThePlayerAndShootTowardIt()
	{
		Level(() => { });
		var ghostBody = Obj("GhostBody", 6f, typeof(Rigidbody2D));
		ghostBody.transform.position = new Vector3(6f, 2f, 0f);
		var ghost = Obj("Ghost", 6f, typeof(GhostController), typeof(AudioSource)).GetComponent<GhostController>();
		ghost.ghostToMove = ghostBody;
		ghost.ghostToMoveRigidBody = ghostBody.GetComponent<Rigidbody2D>();
		ghost.leftPoint = Obj("GL", 2f).transform;
		ghost.rightPoint = Obj("GR", 10f).transform;
		ghost.moveSpeed = 2f;
		ghost.jumpForce = 3f;
		ghost.distanceToShoot = 8f;
		ghost.distanceToSpook = 3f;
		ghost.canShootAfterSeconds = 1f;
		ghost.ghostSpookSound = Scenes.Sound("Spook");
		ghost.shootSource = ghostBody.transform;
		ghost.ghostBullet = Scenes.Prefab("GhostBullet");
		ghost.shootParticle = Scenes.Prefab("Puff");
		ghost.ghostAnim = Scenes.Obj("GhostAnim", typeof(Animator)).GetComponent<Animator>();
		ghost.candleAnim = ghost.ghostAnim;
		ghost.candle = Obj("Candle", 6f, typeof(SpriteRenderer));
		ghost.light = Obj("Light", 6f);
		Host.Frame();
		Host.Frame();
		Assert.Equal(0f, ghost.ghostToMoveRigidBody.velocity.x);
		Run(0.6f);
		Assert.Equal(1, Count("GhostBullet"));
		Assert.False(ghost.light.activeSelf);
		ghost.distanceToShoot = 0f;
		Run(1.5f);
		Assert.True(ghost.light.activeSelf);
		ghostBody.transform.position = new Vector3(6f, 0f, 0f);
		Host.Frame();
		Assert.True(ghost.ghostToMoveRigidBody.velocity.y >= 2.1f);

		var witchBody = Obj("WitchBody", -6f, typeof(Rigidbody2D));
		witchBody.transform.position = new Vector3(-6f, 2f, 0f);
		var witch = Obj("Witch", -6f, typeof(WitchController), typeof(AudioSource)).GetComponent<WitchController>();
		witch.witchToMove = witchBody;
		witch.witchToMoveRigidBody = witchBody.GetComponent<Rigidbody2D>();
		witch.leftPoint = Obj("WL", -10f).transform;
		witch.rightPoint = Obj("WR", -2f).transform;
		witch.moveSpeed = 2f;
		witch.movingRight = true;
		witch.jumpForce = 3f;
		witch.distanceToShoot = 8f;
		witch.distanceToLaugh = 8f;
		witch.numberOfShots = 2;
		witch.witchLaughSound = Scenes.Sound("Laugh");
		witch.shootSource = witchBody.transform;
		witch.witchBullet = Scenes.Prefab("WitchBullet");
		witch.shootParticle = Scenes.Prefab("Puff");
		witch.witchAnim = ghost.ghostAnim;
		witch.partsHolder = Obj("WitchHolder", -6f);
		witch.bodyParts = new[] { Scenes.Inactive(Obj("Broom", -6f)) };
		witch.particleBlast = Scenes.Prefab("Blast");
		Run(0.1f);
		Assert.True(witch.witchLaughSound.isPlaying);
		Assert.Equal(1, Count("WitchBullet"));
		Run(0.4f);
		Assert.Equal(2, Count("WitchBullet"));
		Run(0.5f);
		Assert.Equal(2, Count("WitchBullet"));
		UnityEngine.Object.Destroy(witchBody);
		Run(0.1f);
		Assert.True(witch.bodyParts[0].activeSelf);
		Assert.False(witch.isAlive);
	}
}
