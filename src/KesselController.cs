/*
 * Fires a bullet upward with a splash and camera shake whenever the player is within 8 units, then
 * waits 2 to 3 seconds before it can fire again. Shoot starts the animation, and FireBullet spawns
 * the shot after 0.2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KesselController : MonoBehaviour {

	private float distanceToPlayer;
	public GameObject bullet; 
	private ShakeCameraController theCameraShaker;
	private Animator myAnim;
	private PlayerController thePlayer;
	public GameObject splashParticles; 

	private bool canShoot;
	private bool hasShot; 

	// Use this for initialization
	void Start () {
		thePlayer = FindObjectOfType<PlayerController> ();
		theCameraShaker = GetComponent<ShakeCameraController>();
		myAnim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		distanceToPlayer = Vector2.Distance (transform.position, thePlayer.transform.position);

		if (distanceToPlayer < 8f){
			canShoot = true; 
		} else {
			canShoot = false; 
		}

		// hasShot locks out further shots until FireBullet finishes its cooldown, so one shot runs
		// per cycle.
		if (canShoot == true && hasShot == false){
			hasShot = true;
			canShoot = false; 
			Shoot (); 
		}
	}

	void Shoot (){
		myAnim.SetTrigger ("Shoot");
		StartCoroutine (FireBullet ());
	}

	IEnumerator FireBullet (){
		yield return new WaitForSeconds (0.2f);
		Instantiate(splashParticles, new Vector3(transform.position.x, transform.position.y + 1f, 0), transform.rotation);
		Instantiate (bullet, new Vector3(transform.position.x, transform.position.y +2f, 0), transform.rotation);
		theCameraShaker.ShakeCamera();
		// Random cooldown. Once it ends, hasShot clears, and Update re-checks the distance on the
		// next frame.
		yield return new WaitForSeconds (Random.Range (2f, 3f));
		hasShot = false;
		canShoot = true; 
	}
} 
