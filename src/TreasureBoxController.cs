/*
 * A box that must be shot while grounded hitsUntilOpen times. Each hit plays a sound, flashes the
 * box red and pops it up, and the final hit pops it three times as high. When it lands with no
 * hits left, SpawnTreasure opens it and scatters a weapon, extra objects and a health or ammo
 * pickup drawn from allTreasures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreasureBoxController : MonoBehaviour {

	public int hitsUntilOpen;

	public float jumpForce;

	public GameObject[] allTreasures;
	public int numberOfObjectsToSpawn = 3;

	private Rigidbody2D myRigidBody;

	public Sprite treasureBoxOpen;

	private SpriteRenderer theSpriteRenderer;

	private ShakeCameraController theCameraShaker;

	private AudioSource openTreasureSound;

	private LevelManager theLevelManager;

	private PlayerController thePlayer;

	public GameObject treasureParticles;

	public float flashLength;

	public bool grounded;

	public AudioSource treasureHit;
	// Use this for initialization
	void Start () {
		theLevelManager = FindObjectOfType<LevelManager>();
		myRigidBody = GetComponent<Rigidbody2D>();
		theSpriteRenderer = GetComponent<SpriteRenderer>();
		theCameraShaker = GetComponent<ShakeCameraController>();
		openTreasureSound = GetComponent<AudioSource>();
		thePlayer = FindObjectOfType<PlayerController>();

	}

	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter2D(Collider2D other)
	{
		// Requiring grounded allows one hit per hop, since grounded is cleared here and set again
		// only by a collision.
		if(other.tag == "Bullet" && grounded)
		{
			grounded = false;
			hitsUntilOpen = hitsUntilOpen - 1;
			treasureHit.Play();
			if(hitsUntilOpen >0)
			{
				myRigidBody.velocity = new Vector3(myRigidBody.velocity.x, jumpForce, 0f);
				theSpriteRenderer.color = new Color (1f, 0f, 0f, 1f);
				StartCoroutine (ResetColor ());
			}
			else if(hitsUntilOpen == 0)
			{
				// Exactly zero hits left gives the triple-height final hop; a count already below
				// zero only plays the sound.
				myRigidBody.velocity = new Vector3(myRigidBody.velocity.x, jumpForce * 3f, 0f);
				theSpriteRenderer.color = new Color (1f, 0f, 0f, 1f);
				StartCoroutine (ResetColor ());
			}

		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		grounded = true;
		// Opening waits for the landing that follows the last hit.
		if (hitsUntilOpen <= 0 && grounded == true) {
			SpawnTreasure ();
		}
	}

	IEnumerator ResetColor()
	{
		yield return new WaitForSeconds (flashLength);
		theSpriteRenderer.color = new Color (1f, 1f, 1f, 1f);
	}

	void SpawnTreasure()
	{
		gameObject.layer = LayerMask.NameToLayer("Inactive");
		// Setting the count back to 10 keeps later landings from passing the check above and
		// opening the box again.
		hitsUntilOpen = 10;
		theSpriteRenderer.sprite = treasureBoxOpen;
		openTreasureSound.Play();
		theCameraShaker.ShakeCamera();
		Instantiate(treasureParticles, transform.position, transform.rotation);
		Vector3 weaponPos = new Vector3 (transform.position.x + Random.Range(-2f, 2f), transform.position.y + Random.Range(2f, 3.5f), 0f);

		//weapon drop
		int mySpawnTreasure = Random.Range(theLevelManager.minLevelWeapon, theLevelManager.maxLevelWeapon +1);

		// The int range excludes its maximum, so the +1 lets maxLevelWeapon be picked: bounds 1
		// and 3 give 1, 2 or 3. No weapon drops if the pick matches the player's active weapon.
		if(mySpawnTreasure != thePlayer.activeWeapon) 
		{
			Instantiate(allTreasures[mySpawnTreasure], weaponPos, transform.rotation);
		}

		//other object
		for (int i = 0; i < numberOfObjectsToSpawn - 2; i++) 
		{
			// The loop runs numberOfObjectsToSpawn minus 2 times, so the default of 3 gives one
			// object, drawn from indices 5 to 14.
			Vector3 objectPos = new Vector3 (transform.position.x + Random.Range(-2f, 2f), 
												transform.position.y + Random.Range(0.5f, 3f), 0f);
			Instantiate(allTreasures[Random.Range(5, 15)], objectPos, transform.rotation);
		}

		//Spawn health or ammo
		Vector3 healthAmmoPos = new Vector3 (transform.position.x + Random.Range(-2f, 2f), 
											transform.position.y + Random.Range(0.5f, 3f), 0f);
		// Health below 3 picks from indices 13 to 19; otherwise the pick comes from 5 to 8.
		if(theLevelManager.currentHealth < 3)
		{
			Instantiate(allTreasures[Random.Range (13, 20)], healthAmmoPos, transform.rotation);
		}
		else
		{
			Instantiate(allTreasures[Random.Range (5, 9)], healthAmmoPos, transform.rotation);
		}
	}
}
