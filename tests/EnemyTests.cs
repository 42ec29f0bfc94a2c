/*
 * Drives enemy, hazard and effect components through the Level2 scene. Each test builds objects in
 * code, assigns their public fields, advances simulated time with Host.Frame or Run, delivers
 * contacts with Host.Contact, and asserts on positions, velocities, flags, layers and counts of
 * spawned objects. Level loads the scene and caches the player in a static field. Later steps in a
 * test move or reset that player, so each section's distances are measured from wherever the
 * previous section left it. Destroyed objects are checked with Unity's overloaded == null, which
 * holds once an object has been destroyed.
 */
using System;
using UnityEngine;
using Xunit;

public class EnemyTests : World
{
	/// <summary>
	/// Assigned by Level after its first frame. Being static, it keeps the previous test's player
	/// until Level runs again.
	/// </summary>
	static PlayerController player;

	/// <summary>A level with the player at the origin and what the test adds, one frame run.</summary>
	static void Level(Action extra)
	{
		// LevelBase runs before the test's own builder, so additions join a level that already has
		// its base objects.
		Load("Level2", () => { Scenes.LevelBase(); extra(); });
		Host.Frame();
		player = UnityEngine.Object.FindObjectOfType<PlayerController>();
	}

	/// <summary>A moving body, its holder and two inactive body parts, as the walking enemies have.</summary>
	static GameObject[] Body(string name, float x)
	{
		var body = Obj(name + "Body", x, typeof(Rigidbody2D), typeof(BoxCollider2D));
		var holder = Obj(name + "Holder", x);
		// Body and holder start at the same x. The two parts are made inactive so a test can see
		// them switch on once the body is destroyed.
		return new[] { body, holder, Scenes.Inactive(Obj(name + "Part", x)), Scenes.Inactive(Obj(name + "Part", x)) };
	}

	/// <summary>
	/// Walkers are expected to turn at their patrol points. Once the moving body is destroyed, they
	/// should show their parts, spawn one blast and mark themselves dead.
	/// </summary>
	[Fact]
	public void WalkersPatrolAndBurstIntoPartsWhenTheirBodyIsGone()
	{
		Level(() => { });
		// Basic starts at x = 5 between points at 4 and 6 with speed 2, and movingRight is never
		// set, so it heads left facing -1. Covering the one unit to L takes about 0.5 s, so by 0.8
		// s in total it must have turned right.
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
		// The zombie moves a separate body while its holder follows. At speed 1 the body needs
		// about 1 s to get from x = 10 to ZR at 11, so after 1.5 s it has turned left, and the
		// holder matches its position and faces -1.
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
		// Only the body is destroyed while the controller stays. Within 0.1 s both parts are
		// active and facing the holder's direction, one Blast exists, and isAlive is false.
		UnityEngine.Object.Destroy(parts[0]);
		Run(0.1f);
		Assert.True(parts[2].activeSelf && parts[3].activeSelf);
		Assert.Equal(-1f, parts[2].transform.localScale.x);
		Assert.Equal(1, Count("Blast"));
		Assert.False(zombie.isAlive);
	}

	/// <summary>
	/// Health falls by the bullet's damage, knockback velocity is set on the first of two quick
	/// hits, the hit flash clears after flashLength, and a Rock contact kills.
	/// </summary>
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
		bullet.GetComponent<BulletController>().particlesBlast = Scenes.Prefab("BulletBlast");
		var body = enemy.GetComponent<Rigidbody2D>();
		// The bullet sits at x = 2, left of the enemy at 3, and the expected knockback is toward
		// positive x. Health goes from 7 to 6 with damageToGive 1.
		Host.Contact(enemy.gameObject, bullet);
		Assert.Equal(6, enemy.myHealth);
		Assert.Equal(1, Count("Hit"));
		Assert.Equal(1.2f, body.velocity.x, 3);
		Assert.Equal(0.2f, body.velocity.y, 3);
		Assert.Equal(0f, enemy.GetComponent<SpriteRenderer>().color.g);
		// A second hit straight after the first leaves velocity.x at 1.2; health is not checked
		// here.
		Host.Contact(enemy.gameObject, bullet);
		Assert.Equal(1.2f, body.velocity.x, 3);
		// 0.3 s passes flashLength 0.2, so the green channel is back to 1.
		Run(0.3f);
		Assert.Equal(1f, enemy.GetComponent<SpriteRenderer>().color.g);
		body.velocity = new Vector2(0f, 0f);
		// A Rock takes health from 6 straight to 0 and spawns one Death, but the object itself is
		// gone only after the next frame.
		Host.Contact(enemy.gameObject, Tagged("Rock", "Rock"));
		Assert.Equal(0, enemy.myHealth);
		Assert.Equal(1, Count("Death"));
		Host.Frame();
		Assert.True(enemy == null);
	}

	/// <summary>
	/// Covers a stomp bounce and the wake or turn rules of spiders, bats, cats and fish, each
	/// measured against the player at or near the origin.
	/// </summary>
	[Fact]
	public void StompSpidersBatsCatsAndFish()
	{
		Level(() => { });
		var stomped = Tagged("Stomped", "Enemy", 0f);
		// The player is set falling at -3 before the stomp box touches the Enemy-tagged object.
		// The test expects the bounce to set y velocity to 10 and the stomped object to be
		// destroyed a frame later.
		player.myRigidBody.velocity = new Vector2(1f, -3f);
		Host.Frame();
		Host.Contact(player.stompBox, stomped);
		Assert.Equal(10f, player.myRigidBody.velocity.y);
		Host.Frame();
		Assert.True(stomped == null);
		// Reset so the spider section measures from the origin.
		player.transform.position = Vector3.zero;
		player.myRigidBody.velocity = new Vector2(0f, 0f);

		var spiderBody = Obj("SpiderBody", 5f, typeof(Rigidbody2D), typeof(BoxCollider2D));
		var spider = Obj("Spider", 5f, typeof(SpiderController), typeof(BoxCollider2D)).GetComponent<SpiderController>();
		spider.spiderToMove = spiderBody;
		spider.spiderToMoveRigidBody = spiderBody.GetComponent<Rigidbody2D>();
		spider.partsHolder = Obj("SpiderParts", 5f);
		spider.bodyParts = new[] { Scenes.Inactive(Obj("Leg", 5f)) };
		spider.particleBlast = spider.coin = Scenes.Prefab("Blast");
		spider.moveSpeed = 1f;
		var turn = Obj("Turn", 5f, typeof(ChangeDirection), typeof(BoxCollider2D)).GetComponent<ChangeDirection>();
		turn.myParent = spider;
		// The spider body stays at x = 5 until the player touches it. After the contact it moves
		// toward negative x, and the parts holder tracks the body.
		Run(0.2f);
		Assert.Equal(5f, spiderBody.transform.position.x);
		Host.Contact(spider.gameObject, player.gameObject);
		Run(0.2f);
		Assert.True(spiderBody.GetComponent<Rigidbody2D>().velocity.x < 0f);
		Assert.Equal(spiderBody.transform.position, spider.partsHolder.transform.position);
		// The Turn trigger hitting a Wall reverses the spider to positive x and flips the trigger
		// to -1.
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
		bat.particleBlast = bat.coin = Scenes.Prefab("Blast");
		bat.moveSpeed = 3f;
		bat.wakeUpDistance = 6f;
		// With the player near the origin, the bat at 8 is about 8 away, beyond wakeUpDistance 6,
		// so it stays inactive. Moving the player to 3 cuts that to 5, which wakes the bat, sets
		// Awake on its animator, and sends the body left facing -1.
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
		// The cat at x = 3 is 3 from the player, beyond awakeDistance 2, so it stays kinematic
		// with no vertical velocity. At 1.5 it is inside that range, so it plays its sound,
		// becomes dynamic and jumps up toward negative x with scale x 1.
		Run(0.2f);
		Assert.Equal(0f, cat.GetComponent<Rigidbody2D>().velocity.y);
		cat.transform.position = new Vector3(1.5f, 0f, 0f);
		Host.Frame();
		Assert.True(cat.miawSound.isPlaying);
		Assert.False(cat.GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(cat.GetComponent<Rigidbody2D>().velocity.x < 0f && cat.GetComponent<Rigidbody2D>().velocity.y > 0f);
		Assert.Equal(1f, cat.transform.localScale.x);

		var fish = Obj("Fish", 1f, typeof(FishController), typeof(Rigidbody2D), typeof(AudioSource), typeof(BoxCollider2D)).GetComponent<FishController>();
		// At (1, -2) the fish is about 2.24 from the player at the origin, within distanceToAwake
		// 4. After two frames it should leap upward faster than 10 with forceY 12, be on the
		// Enemies layer, and have its sound playing.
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
		// Dropping below its start height to y = -3 puts it back at -2 on the next frame.
		fish.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -12f);
		fish.transform.position = new Vector3(1f, -3f, 0f);
		Host.Frame();
		Assert.Equal(-2f, fish.transform.position.y);
		// A Water contact spawns exactly one Splash.
		Host.Contact(fish.gameObject, Tagged("Water", "Water"));
		Assert.Equal(1, Count("Splash"));
	}

	/// <summary>
	/// Ghost and witch bodies start at y = 2 with the player at the origin. The test expects both
	/// to shoot within range, the ghost to be lifted when its body drops to y = 0, and the witch to
	/// stop after numberOfShots.
	/// </summary>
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
		// After two frames the ghost body is not yet moving along x.
		Assert.Equal(0f, ghost.ghostToMoveRigidBody.velocity.x);
		// The ghost at x = 6 is within distanceToShoot 8, so one bullet exists by 0.6 s and its
		// light is off. With distanceToShoot set to 0, the light is back on after 1.5 s more.
		Run(0.6f);
		Assert.Equal(1, Count("GhostBullet"));
		Assert.False(ghost.light.activeSelf);
		ghost.distanceToShoot = 0f;
		Run(1.5f);
		Assert.True(ghost.light.activeSelf);
		// Bringing the body down from y = 2 to 0 should give an upward velocity of at least 2.1
		// with jumpForce 3.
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
		witch.particleBlast = witch.coin = Scenes.Prefab("Blast");
		// The witch at x = -6 is 6 from the player, inside both ranges of 8. It laughs and fires
		// at once, and a second shot follows within 0.5 s. None comes in the next 0.5 s because
		// numberOfShots is 2.
		Run(0.1f);
		Assert.True(witch.witchLaughSound.isPlaying);
		Assert.Equal(1, Count("WitchBullet"));
		Run(0.4f);
		Assert.Equal(2, Count("WitchBullet"));
		Run(0.5f);
		Assert.Equal(2, Count("WitchBullet"));
		// As with the walkers, destroying only the body shows the broom part and clears isAlive.
		UnityEngine.Object.Destroy(witchBody);
		Run(0.1f);
		Assert.True(witch.bodyParts[0].activeSelf);
		Assert.False(witch.isAlive);
	}

	/// <summary>
	/// Skull and plant shooters fire on a timer while the player is near, face the player, and
	/// leave their heads when killed. The test also covers the flying head, the Kessel drop and
	/// enemy bullets.
	/// </summary>
	[Fact]
	public void ShootersSpitOnTheirCountdownAndDieToBullets()
	{
		Level(() => { });
		var skull = Obj("Skull", 4f, typeof(SkullController), typeof(Animator), typeof(AudioSource), typeof(ShakeCameraController), typeof(BoxCollider2D)).GetComponent<SkullController>();
		skull.theHead = Scenes.Inactive(Obj("SkullHead", 4f));
		skull.tombstoneMark = Scenes.Inactive(Obj("Tombstone", 4f));
		skull.bullet = Scenes.Prefab("SkullBullet");
		skull.spawnPosition = Obj("SkullMouth", 4f);
		skull.deathParticle = Scenes.Prefab("Death");
		skull.timeBetweenShots = 1f;
		skull.shootFromDistance = 5f;
		var plant = Obj("Plant", -4f, typeof(GreenPlantController), typeof(Animator), typeof(AudioSource), typeof(ShakeCameraController), typeof(BoxCollider2D)).GetComponent<GreenPlantController>();
		plant.theHead = Scenes.Inactive(Obj("PlantHead", -4f));
		plant.bullet = Scenes.Prefab("PlantBullet");
		plant.spawnPosition = Obj("PlantMouth", -4f);
		plant.deathParticle = plant.greenParticle = Scenes.Prefab("Death");
		plant.timeBetweenShots = 1f;
		plant.shootFromDistance = 5f;
		// The skull at 4 and the plant at -4 are both 4 from the player, inside shootFromDistance
		// 5. The plant, with the player on its right, faces -1; the skull, with the player on its
		// left, faces 1.
		Run(0.1f);
		Assert.True(skull.GetComponent<Animator>().GetBool("Shoot") && skull.GetComponent<AudioSource>().isPlaying);
		Assert.True(plant.GetComponent<Animator>().GetBool("Shoot"));
		Assert.Equal(-1f, plant.transform.localScale.x);
		Run(0.2f);
		Assert.Equal(1, Count("SkullBullet"));
		Assert.Equal(1, Count("PlantBullet"));
		Assert.Equal(1f, skull.transform.localScale.x);
		// With timeBetweenShots 1, a second skull bullet exists by about 1.5 s in total.
		Run(1.2f);
		Assert.Equal(2, Count("SkullBullet"));
		// At -20 the player is 24 from the skull and out of range, so no third bullet comes in the
		// next 1.2 s.
		player.transform.position = new Vector3(-20f, 0f, 0f);
		Run(1.2f);
		Assert.Equal(2, Count("SkullBullet"));
		var bullet = Tagged("Bullet", "Bullet");
		// One Bullet-tagged object is used to kill both shooters.
		Host.Contact(skull.gameObject, bullet);
		Host.Contact(plant.gameObject, bullet);
		Host.Frame();
		Assert.True(skull == null && plant == null);
		// GameObject.Find returns only active objects, so finding the heads and tombstone shows
		// they were switched on.
		Assert.True(GameObject.Find("SkullHead").activeSelf && GameObject.Find("Tombstone").activeSelf && GameObject.Find("PlantHead").activeSelf);

		var head = Obj("FlyingHead", 0f, typeof(GreenPlantHead), typeof(CircleCollider2D), typeof(ShakeCameraController)).GetComponent<GreenPlantHead>();
		head.myCollider = head.GetComponent<CircleCollider2D>();
		head.beepSound = Scenes.Sound("Beep");
		head.deathParticle = head.greenParticle = Scenes.Prefab("Death");
		Host.Frame();
		// Hitting the Ground with a collision message starts the head's beep. About a second later
		// its collider radius is 2.4 and it is on the Bullets layer, and it is destroyed within
		// another 0.1 s.
		Host.Contact(head.gameObject, GameObject.Find("Ground"), "OnCollisionEnter2D");
		Assert.True(head.beepSound.isPlaying);
		Run(1.05f);
		Assert.Equal(2.4f, head.myCollider.radius);
		Assert.Equal(LayerMask.NameToLayer("Bullets"), head.gameObject.layer);
		Run(0.1f);
		Assert.True(head == null);

		player.transform.position = Vector3.zero;
		var kessel = Obj("Kessel", 9f, typeof(KesselController), typeof(Animator), typeof(ShakeCameraController)).GetComponent<KesselController>();
		var drop = Scenes.Prefab("KesselDrop", typeof(KesselBullet), typeof(Rigidbody2D), typeof(BoxCollider2D));
		drop.GetComponent<KesselBullet>().ForceY = 10f;
		drop.GetComponent<KesselBullet>().splashParticles = Scenes.Prefab("Splash");
		kessel.bullet = drop;
		kessel.splashParticles = Scenes.Prefab("Splash");
		// The Kessel at x = 9 drops nothing for 0.5 s while the player is at 0. With the player at
		// 2, one drop appears within 0.3 s, rising at 9 or more with ForceY 10, and a Ground
		// contact removes it.
		Run(0.5f);
		Assert.Equal(0, Count("KesselDrop"));
		player.transform.position = new Vector3(2f, 0f, 0f);
		Run(0.3f);
		Assert.Equal(1, Count("KesselDrop"));
		var flying = GameObject.Find("KesselDrop(Clone)");
		Assert.True(flying.GetComponent<Rigidbody2D>().velocity.y >= 9f);
		Host.Contact(flying, GameObject.Find("Ground"));
		Host.Frame();
		Assert.Equal(0, Count("KesselDrop"));

		var shot = Scenes.Prefab("Shot", typeof(EnemyBullet), typeof(Rigidbody2D), typeof(BoxCollider2D));
		shot.GetComponent<EnemyBullet>().moveSpeed = 5f;
		shot.GetComponent<EnemyBullet>().particlesBlast = Scenes.Prefab("Blast");
		// The player is still at x = 2 from the Kessel section. So the shot at -3 travels toward
		// +x and faces -1, while the shot at 7 travels toward -x.
		var right = UnityEngine.Object.Instantiate(shot, new Vector3(-3f, 0f, 0f), Quaternion.identity);
		var left = UnityEngine.Object.Instantiate(shot, new Vector3(7f, 0f, 0f), Quaternion.identity);
		Host.Frame();
		Assert.True(right.GetComponent<Rigidbody2D>().velocity.x > 0f && left.GetComponent<Rigidbody2D>().velocity.x < 0f);
		Assert.Equal(-1f, right.transform.localScale.x);
		// A player hit and a wall hit each leave their shot destroyed by the next frame.
		Host.Contact(left, player.gameObject);
		Host.Contact(right, Tagged("Wall", "Wall"));
		Host.Frame();
		Assert.True(left == null && right == null);
	}

	/// <summary>
	/// Rocks, stones and platforms stay put until the player comes within range or stands on them,
	/// then fall and are cleaned up.
	/// </summary>
	[Fact]
	public void FallingRocksStonesAndPlatforms()
	{
		Level(() => { });
		var rock = Obj("Rock", 6f, typeof(FallingRock), typeof(Rigidbody2D), typeof(AudioSource), typeof(ShakeCameraController), typeof(BoxCollider2D)).GetComponent<FallingRock>();
		rock.speed = 3f;
		rock.acitveDistance = 4f;
		rock.GetComponent<Rigidbody2D>().isKinematic = true;
		// The rock at 6 is 6 from the player, beyond acitveDistance 4, and stays kinematic. With
		// the player at 3 the gap is 3, and the rock is released.
		Run(0.1f);
		Assert.True(rock.GetComponent<Rigidbody2D>().isKinematic);
		player.transform.position = new Vector3(3f, 0f, 0f);
		Host.Frame();
		Assert.False(rock.GetComponent<Rigidbody2D>().isKinematic);
		var ground = GameObject.Find("Ground");
		// Landing on and resting on Ground plays its sound and rolls it at -speed, here -3. A
		// KillPlane contact then destroys it.
		Host.Contact(rock.gameObject, ground, "OnCollisionEnter2D");
		Host.Contact(rock.gameObject, ground, "OnCollisionStay2D");
		Assert.True(rock.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(-3f, rock.GetComponent<Rigidbody2D>().velocity.x);
		Host.Contact(rock.gameObject, Tagged("KillPlane", "KillPlane"));
		Host.Frame();
		Assert.True(rock == null);

		var stone = Obj("Stone", 9f, typeof(FallingStoneController), typeof(Rigidbody2D), typeof(ShakeCameraController), typeof(BoxCollider2D)).GetComponent<FallingStoneController>();
		stone.gravityScale = 3f;
		stone.whenToFall = 2f;
		stone.GetComponent<Rigidbody2D>().gravityScale = 0f;
		stone.crashParticles = stone.stompParticles = Scenes.Prefab("Crash");
		stone.fallingStones = Obj("Pebbles", 9f);
		stone.rockFalling = Scenes.Sound("RockFalling");
		stone.startSound = Scenes.Sound("StoneStart");
		// The stone at 9 with whenToFall 2 keeps gravity 0 while the player is 9 away. At 8 the
		// gap is 1, so gravity becomes 3 and the start sound plays.
		Run(0.1f);
		Assert.Equal(0f, stone.GetComponent<Rigidbody2D>().gravityScale);
		player.transform.position = new Vector3(8f, 0f, 0f);
		Host.Frame();
		Assert.Equal(3f, stone.GetComponent<Rigidbody2D>().gravityScale);
		Assert.True(stone.startSound.isPlaying);
		var enemy = Tagged("Zombie", "Enemy", 9f);
		// Hitting an Enemy-tagged object retags the stone as Bullet while its controller stays
		// attached.
		Host.Contact(stone.gameObject, enemy);
		Assert.Equal("Bullet", stone.tag);
		Assert.NotNull(stone.GetComponent<FallingStoneController>());
		// Given a downward velocity, a Ground contact hides the pebbles, and the stone is
		// destroyed a frame later.
		stone.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -6f);
		Host.Frame();
		Host.Contact(stone.gameObject, ground);
		Assert.False(stone.fallingStones.activeSelf);
		Host.Frame();
		Assert.True(stone == null);

		player.transform.position = new Vector3(0f, 1f, 0f);
		var platform = Obj("Platform", 0f, typeof(FallingPlatform), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ResetOnRespawn)).GetComponent<FallingPlatform>();
		platform.fallDelay = 0.5f;
		platform.collisionDistance = 0.5f;
		platform.GetComponent<Rigidbody2D>().isKinematic = true;
		platform.GetComponent<BoxCollider2D>().usedByEffector = true;
		platform.GetComponent<ResetOnRespawn>().isFallingPlatform = true;
		Host.Frame();
		// The first contact happens while the player moves up at 2. The platform is still
		// kinematic a second later, so that contact does not start the fall.
		player.myRigidBody.velocity = new Vector2(0f, 2f);
		Host.Contact(platform.gameObject, player.gameObject, "OnCollisionEnter2D");
		player.myRigidBody.velocity = new Vector2(0f, 0f);
		Run(1f);
		Assert.True(platform.GetComponent<Rigidbody2D>().isKinematic);
		player.transform.position = new Vector3(0f, 1f, 0f);
		// A contact with the player at rest starts the fallDelay of 0.5 s. The platform is still
		// kinematic at 0.4 s, released with the effector off by 0.6 s, and on the Destructibles
		// layer a second after that.
		Host.Contact(platform.gameObject, player.gameObject, "OnCollisionEnter2D");
		Run(0.4f);
		Assert.True(platform.GetComponent<Rigidbody2D>().isKinematic);
		Run(0.2f);
		Assert.False(platform.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(platform.GetComponent<BoxCollider2D>().usedByEffector);
		Run(1f);
		Assert.Equal(LayerMask.NameToLayer("Destructibles"), platform.gameObject.layer);
		// ResetGameObject restores the kinematic body and the OtherPlatforms layer.
		platform.GetComponent<ResetOnRespawn>().ResetGameObject();
		Assert.True(platform.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(LayerMask.NameToLayer("OtherPlatforms"), platform.gameObject.layer);
	}

	/// <summary>
	/// Covers a breakable lamp, a bouncy tire, a canon that launches the player, and two contact
	/// triggers.
	/// </summary>
	[Fact]
	public void LampsTiresCanonsAndTriggers()
	{
		Level(() => { });
		var lamp = Obj("Lamp", 3f, typeof(StreetLamp), typeof(SpriteRenderer), typeof(AudioSource), typeof(ShakeCameraController), typeof(BoxCollider2D)).GetComponent<StreetLamp>();
		lamp.brokenLamp = new Sprite { name = "Broken" };
		lamp.particleBurst = lamp.particleLamp = Scenes.Prefab("Shards");
		lamp.coin = Scenes.Prefab("LampCoin");
		lamp.glow = Obj("Glow", 3f);
		Host.Frame();
		var bullet = Tagged("Bullet", "Bullet");
		// Both particle fields point at the Shards prefab, so Count cannot tell which field
		// spawned each of the two expected after two hits. The sprite should then be the broken
		// one and the lamp on the Inactive layer.
		Host.Contact(lamp.gameObject, bullet);
		Host.Contact(lamp.gameObject, bullet);
		Assert.Equal("Broken", lamp.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(2, Count("Shards"));
		Assert.Equal(LayerMask.NameToLayer("Inactive"), lamp.gameObject.layer);
		// The glow object is gone after the next frame.
		Host.Frame();
		Assert.Null(GameObject.Find("Glow"));

		var tire = Obj("Tire", 0f, typeof(TireBounce), typeof(Animator), typeof(Rigidbody2D), typeof(AudioSource), typeof(BoxCollider2D)).GetComponent<TireBounce>();
		tire.sigiBounceForce = 10f;
		tire.tireBounceForce = 2f;
		Host.Frame();
		// The player falls at -2 when its stomp box touches the tire, which sets Bounce.
		player.myRigidBody.velocity = new Vector2(0f, -2f);
		Host.Frame();
		Host.Contact(tire.gameObject, player.stompBox);
		Assert.True(tire.GetComponent<Animator>().GetBool("Bounce"));
		Host.Frame();
		// Space is held only for the stay contact. The test then expects the player's upward speed
		// within 10% of 12, the tire pushed up at tireBounceForce 2, and sigiBounceForce still 10.
		Host.Key("Space", true);
		Host.Contact(tire.gameObject, player.stompBox, "OnTriggerStay2D");
		Host.Key("Space", false);
		Run(0.15f);
		Assert.InRange(player.myRigidBody.velocity.y, 12f * 0.9f, 12f * 1.1f);
		Assert.Equal(2f, tire.GetComponent<Rigidbody2D>().velocity.y);
		Assert.Equal(10f, tire.sigiBounceForce);

		player.transform.position = new Vector3(0f, 0f, 0f);
		player.myRigidBody.velocity = new Vector2(0f, 0f);
		var canon = Obj("Canon", 5f, typeof(CanonController), typeof(Animator), typeof(AudioSource), typeof(ShakeCameraController), typeof(BoxCollider2D)).GetComponent<CanonController>();
		canon.ForceX = 8f;
		canon.ForceY = 14f;
		canon.canonWickPosition = canon.canonFirePosition = canon.transform;
		canon.canonWickParticle = canon.canonFireParticle = canon.textBlock = Scenes.Prefab("Puff");
		canon.rockFireSound = Scenes.Sound("RockFire");
		canon.followPlayerBullet = Scenes.Prefab("Follower", typeof(FollowPlayerBullet));
		Host.Frame();
		// Touching the canon at x = 5 stops player movement, moves the player onto the canon and
		// hides its sprite with alpha 0.
		Host.Contact(canon.gameObject, player.gameObject);
		Assert.False(player.canMove);
		Assert.Equal(new Vector3(5f, 0f, 0f), player.transform.position);
		Assert.Equal(0f, player.playerSprite.color.a);
		// After about a second the player is launched at (ForceX, ForceY) = (8, 14), firing and
		// invincible. The next frame puts the Follower clone on the player.
		Run(1.05f);
		Assert.Equal(8f, player.myRigidBody.velocity.x);
		Assert.Equal(14f, player.myRigidBody.velocity.y);
		Assert.True(player.canonFiring && player.invincible);
		Host.Frame();
		Assert.Equal(player.transform.position, GameObject.Find("Follower(Clone)").transform.position);
		// Landing on Ground ends the canon flight and returns movement, while invincibility ends
		// within 2.6 s more.
		Host.Contact(player.gameObject, GameObject.Find("Ground"), "OnCollisionEnter2D");
		Assert.True(player.canMove);
		Assert.False(player.canonFiring);
		Run(2.6f);
		Assert.False(player.invincible);

		var fat = Obj("Fat", 0f, typeof(FatSplash), typeof(BoxCollider2D)).GetComponent<FatSplash>();
		fat.fatSplash = Scenes.Prefab("FatDrop");
		var cave = Obj("Cave", 0f, typeof(CaveBreakSound), typeof(BoxCollider2D)).GetComponent<CaveBreakSound>();
		cave.caveBreakSound = Scenes.Sound("CaveBreak");
		Host.Frame();
		var stone = Obj("Pebble", 2f, typeof(BoxCollider2D));
		// Both triggers touch the same pebble at x = 2. The FatDrop clone appears at the pebble
		// rather than at the trigger at 0, and the cave plays its sound.
		Host.Contact(fat.gameObject, stone);
		Host.Contact(cave.gameObject, stone);
		Assert.Equal(new Vector3(2f, 0f, 0f), GameObject.Find("FatDrop(Clone)").transform.position);
		Assert.True(cave.caveBreakSound.isPlaying);
	}

	/// <summary>
	/// Timed effects are checked at set points of simulated time, then burst pieces, then a
	/// firework.
	/// </summary>
	[Fact]
	public void EffectsRunOutAndBurst()
	{
		Level(() => { });
		var explosion = Obj("Explosion", 0f, typeof(Explosion), typeof(SpriteRenderer), typeof(AudioSource)).GetComponent<Explosion>();
		explosion.sprite1 = new Sprite { name = "1" };
		explosion.sprite4 = new Sprite { name = "4" };
		explosion.sprite7 = new Sprite { name = "7" };
		var timed = Obj("Timed", 0f, typeof(DestroyOverTime)).GetComponent<DestroyOverTime>();
		timed.lifeTime = 0.5f;
		var anim = Obj("Leaves", 0f, typeof(Animator), typeof(RandomAnimatorSpeed)).GetComponent<Animator>();
		var dead = Obj("DeadSigi", 0f, typeof(SigiDead), typeof(Rigidbody2D), typeof(SpriteRenderer)).GetComponent<SigiDead>();
		dead.burstForceX = 2f;
		dead.burstForceY = 8f;
		dead.rotationForce = 90f;
		var scaled = Obj("Scaled", 0f, typeof(ScaleEffect)).GetComponent<ScaleEffect>();
		var shaken = Obj("Shaken", 2f, typeof(ShakeObject)).GetComponent<ShakeObject>();
		shaken.shakeAmount = 0.5f;
		shaken.shakeDecay = 1f;
		Host.Frame();
		Assert.Equal("1", explosion.GetComponent<SpriteRenderer>().sprite.name);
		// Elapsed time adds up to about 0.15 s here, then 0.45, 0.55 and 1.15 at the later checks.
		// The explosion shows sprite 1 at 0.15 s and sprite 4 at 0.45 s, the timed object with
		// lifeTime 0.5 is gone by 0.55 s, and the explosion is gone by 1.15 s.
		Run(0.15f);
		Assert.Equal("1", explosion.GetComponent<SpriteRenderer>().sprite.name);
		Assert.InRange(anim.speed, 0.9f, 1.1f);
		// The dead player's burst has x velocity -burstForceX, here -2, and its sprite is
		// transparent.
		Assert.Equal(new Vector2(-2f, 8f).x, dead.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal(0f, dead.GetComponent<SpriteRenderer>().color.a);
		// ScaleUIText sets scale x to 1.2, which returns to 1 within 0.3 s.
		scaled.ScaleUIText();
		Assert.Equal(1.2f, scaled.transform.localScale.x, 4);
		Run(0.3f);
		Assert.Equal("4", explosion.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(1f, scaled.transform.localScale.x, 4);
		Run(0.1f);
		Assert.True(timed == null);
		// By about 0.55 s the shaken object is back at its start (2, 0) with shakeAmount 0.5 and
		// shakeDecay 1.
		Assert.Equal(2f, shaken.transform.position.x, 4);
		Assert.Equal(0f, shaken.transform.position.y, 4);
		Run(0.6f);
		Assert.True(explosion == null);

		var burst = Obj("Burst", 0f, typeof(EnemyBurst), typeof(Rigidbody2D), typeof(SpriteRenderer)).GetComponent<EnemyBurst>();
		burst.burstForceX = 4f;
		burst.burstForceY = 6f;
		var boss = Obj("BossPart", 0f, typeof(BossBurst), typeof(Rigidbody2D), typeof(SpriteRenderer)).GetComponent<BossBurst>();
		boss.burstForceX = 3f;
		boss.burstForceY = 9f;
		Host.Frame();
		Assert.True(burst.GetComponent<Rigidbody2D>().velocity.x > 0f && burst.GetComponent<Rigidbody2D>().velocity.y > 0f);
		Assert.True(boss.GetComponent<Rigidbody2D>().velocity.y > 0f);
		// After ground contact both burst pieces are at half alpha 0.55 s later and gone 0.7 s
		// after that.
		Host.Contact(burst.gameObject, GameObject.Find("Ground"), "OnCollisionEnter2D");
		Host.Contact(boss.gameObject, GameObject.Find("Ground"), "OnCollisionEnter2D");
		Run(0.55f);
		Assert.Equal(0.5f, burst.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0.5f, boss.GetComponent<SpriteRenderer>().color.a);
		Run(0.7f);
		Assert.True(burst == null && boss == null);

		var rocket = Scenes.Prefab("Rocket", typeof(FireWorks), typeof(Rigidbody2D));
		rocket.GetComponent<FireWorks>().fireWorksExplode = Scenes.Prefab("Bang");
		Obj("Spawner", 0f, typeof(FireWorksSpawner)).GetComponent<FireWorksSpawner>().fireWorks = rocket;
		// The spawner launches nothing in the first 0.7 s and one rocket by 0.9 s, rising at
		// between 18 and 28.
		Run(0.7f);
		Assert.Equal(0, Count("Rocket"));
		Run(0.2f);
		var launched = GameObject.Find("Rocket(Clone)");
		Assert.InRange(launched.GetComponent<Rigidbody2D>().velocity.y, 18f, 28f);
		// Turning the rocket downward makes it spawn one Bang on the next frame and be destroyed
		// on the frame after.
		launched.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -2f);
		Host.Frame();
		Assert.Equal(1, Count("Bang"));
		Host.Frame();
		Assert.True(launched == null);
	}
}
