/*
 * A breakable lamp. The first Bullet hit shakes the camera, spawns two particle effects, swaps in
 * the broken sprite and plays its sound. It also removes the glow object, moves to the Inactive
 * layer, sways if it has an Animator, and sometimes drops a coin.
 */
using UnityEngine;

public class StreetLamp : MonoBehaviour {

	public Sprite brokenLamp;
	private SpriteRenderer theSpriteRenderer;
	private Animator myAnim;
	bool dead;
	public GameObject particleBurst, particleLamp, coin, glow;
	private ShakeCameraController theCameraShaker;
	private AudioSource destroyLampSound;

	// Use this for initialization
	void Start () {
		theSpriteRenderer = GetComponent<SpriteRenderer> ();
		theCameraShaker = GetComponent<ShakeCameraController> ();
		destroyLampSound = GetComponent<AudioSource> ();
		if(GetComponent<Animator>() != null)
		{
			myAnim = GetComponent<Animator>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// The dead flag limits this to a single hit; later bullets do nothing.
		if(other.tag == "Bullet" && dead == false)
		{
			theCameraShaker.ShakeCamera();
			Instantiate (particleBurst, transform.position, transform.rotation);
			Instantiate (particleLamp, transform.position, transform.rotation);
			theSpriteRenderer.sprite = brokenLamp;
			destroyLampSound.Play ();
			dead = true;
			Destroy (glow);
			gameObject.layer = LayerMask.NameToLayer ("Inactive");
			if(GetComponent<Animator>() != null)
			{
				myAnim.SetTrigger("Sway");
			}
			// The roll is 0 to 9; only 0 or 1 drops a coin, a 20% chance.
			int spawnCoin = Random.Range(0, 10);
			if(spawnCoin < 2)
			{
				Instantiate (coin, transform.position, transform.rotation);
			}
		}
	}
}
