/*
 * Drives the Level0 scene's player and camera through simulated key presses and frames, then
 * checks velocities, facing, bullet counts and camera position. Each test starts from Level0,
 * which loads the scene and returns its player. Hold presses a key for a number of frames and then
 * releases it. Run advances 60 frames per second, so Run(0.2f) is 12 frames.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : World
{
	static PlayerController Level0()
	{
		Load("Level0", Scenes.Level0);
		Host.Frame();
		return Object.FindObjectOfType<PlayerController>();
	}

	/// <summary>
	/// The key is down for exactly the given number of frames and is released after the last one,
	/// so the whole span counts as a single press.
	/// </summary>
	static void Hold(string key, int frames)
	{
		Host.Key(key, true);
		for (int i = 0; i < frames; i++) Host.Frame();
		Host.Key(key, false);
	}

	[Fact]
	public void PlayerRunsFacesJumpsOnGroundAndFiresWithCooldown()
	{
		var player = Level0();
		Host.Key("RightArrow", true);
		Host.Frame();
		Assert.Equal(player.moveSpeed, player.myRigidBody.velocity.x);
		Assert.Equal(1f, player.transform.localScale.x);
		Host.Key("RightArrow", false);
		Hold("LeftArrow", 2);
		Assert.Equal(-player.moveSpeed, player.myRigidBody.velocity.x);
		InControl.InputDevice.Active.SetControl(InControl.InputControlType.DPadRight, true);
		Host.Frame();
		InControl.InputDevice.Active.SetControl(InControl.InputControlType.DPadRight, false);
		Assert.Equal(player.moveSpeed, player.myRigidBody.velocity.x);
		Hold("LeftArrow", 2);
		Assert.Equal(-player.moveSpeed, player.myRigidBody.velocity.x);
		Assert.Equal(-1f, player.transform.localScale.x);

		Hold("Space", 1);
		Assert.Equal(player.jumpForce, player.myRigidBody.velocity.y);
		Assert.True(player.jump.isPlaying);
		player.jump.Stop();
		// Twelve frames after the jump the player is in the air, so the next press must not jump
		// again.
		Run(0.2f);
		Assert.False(player.isGrounded);
		player.myRigidBody.velocity = new Vector2(0f, 0f);
		Hold("Space", 1);
		Assert.Equal(0f, player.myRigidBody.velocity.y);
		Assert.False(player.jump.isPlaying);

		player.transform.position = Vector3.zero;
		Host.Frame();
		Hold("LeftControl", 1);
		// The player still faces left from the last move, so the bullet appears on its left.
		Assert.True(Object.FindObjectOfType<BulletController>().transform.position.x < player.transform.position.x);
		Hold("LeftControl", 9);
		// Nine more frames with fire held add no bullet while the first one is still in the scene.
		Assert.Single(Object.FindObjectsOfType<BulletController>());
		Run(0.3f);
		player.activeWeapon = 2;
		Hold("LeftControl", 1);
		// The first bullet is still alive, hence the one extra bullet beyond weapon 2's spread.
		Assert.Equal(1 + player.numberOfBullets[2], Object.FindObjectsOfType<BulletController>().Length);
	}

	[Fact]
	public void ActionsReadAPressOnceAndNothingAfterDestroy()
	{
		var player = Level0();
		Hold("Space", 3);
		Assert.Equal(player.jumpForce, player.myRigidBody.velocity.y);
		player.myRigidBody.velocity = new Vector2(0f, 0f);
		player.transform.position = Vector3.zero;
		Hold("Space", 2);
		Assert.Equal(0f, player.myRigidBody.velocity.y);

		player.DestroyActions();
		Hold("RightArrow", 5);
		Assert.Equal(0f, player.myRigidBody.velocity.x);
	}

	[Fact]
	public void CameraFollowsAheadTurnsShakesAndResets()
	{
		var player = Level0();
		var camera = Object.FindObjectOfType<CameraController>();
		player.transform.position = new Vector3(10f, 0f, 0f);
		Run(4f);
		// After 240 frames the camera sits two units ahead of a player at 10.
		Assert.Equal(12f, camera.transform.position.x, 1);
		Assert.Equal(-10f, camera.transform.position.z);

		camera.UpdateFollowAhead(-6f, 0.8f);
		Run(10f);
		// A follow-ahead of -6 puts the camera at 10 - 6 = 4.
		Assert.Equal(4f, camera.transform.position.x, 1);

		camera.followTarget = false;
		player.transform.position = new Vector3(30f, 0f, 0f);
		Run(1f);
		Assert.Equal(4f, camera.transform.position.x, 1);

		var layer = Scenes.Obj("Hills", new Vector3(0f, 0f, -10f));
		var parallax = camera.gameObject.AddComponent<ParallaxController>();
		parallax.backgrounds = new[] { layer.transform };
		parallax.smoothing = 20f;
		var shaker = camera.gameObject.AddComponent<ShakeCameraController>();
		shaker.shakeAmount = 0.5f;
		Host.Frame();
		Vector3 before = camera.transform.position;
		shaker.ShakeCamera();
		Host.Frame();
		Assert.NotEqual(before, camera.transform.position);
		// The layer moves by half of the camera's shake offset, in the opposite direction.
		Assert.Equal((before.x - camera.transform.position.x) * 0.5f, layer.transform.position.x, 3);
		camera.ResetPosition(before);
		Run(0.5f);
		Assert.Equal(before, camera.transform.position);

		// With this flag set, the camera goes to targetPosition instead of following the player.
		camera.meluIsTarget = true;
		camera.targetPosition = new Vector3(50f, 3f, 0f);
		Run(10f);
		Assert.Equal(50f, camera.transform.position.x, 1);
		Assert.Equal(3f, camera.transform.position.y, 1);
	}
}
