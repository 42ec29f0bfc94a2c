/*
 * Rewards a hard stomp on this trigger. When the player's stomp box enters while falling faster
 * than 5 units per second, it shakes the camera, spawns a hole, coins and particles, and bounces
 * the player upward. hasBeenStomped makes this happen only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SecretCoinSpawner : MonoBehaviour {

	// Use this for initialization

	private Rigidbody2D playerRigidBody;
	private AudioSource treasureSound;
	public GameObject coin;
	public GameObject textBlock;

	private ShakeCameraController theCameraShaker;
	public GameObject stompParticle;

	public GameObject groundHole;

	private bool hasBeenStomped;
	void Start () {
		playerRigidBody = FindObjectOfType<PlayerController>().GetComponent<Rigidbody2D>();
		theCameraShaker = GetComponent<ShakeCameraController>();
		treasureSound = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "StompBox" && !hasBeenStomped){
			if(playerRigidBody.velocity.y < -5){
				hasBeenStomped = true;
				theCameraShaker.ShakeCamera();
				Instantiate(groundHole, transform.position, transform.rotation);
				treasureSound.Play();

				// Integer Random.Range excludes its max, so 5 to 14 coins spawn, and the text
				// block appears only for 13 or 14 coins outside Level0.
				int coinsToSpawn = Random.Range(5, 15);
				for(int i = 0; i < coinsToSpawn; i++){
					Instantiate(coin, new Vector3(transform.position.x + Random.Range(-2f, 2f), transform.position.y + Random.Range(1f, 4f), 0f), transform.rotation);
				}
				if(coinsToSpawn > 12 & SceneManager.GetActiveScene().name != "Level0"){
					Instantiate(textBlock, transform.position, transform.rotation);
				}
				
				
				// Vertical velocity is set to 10 to bounce the player, keeping its horizontal
				// speed.
				playerRigidBody.velocity = new Vector3(playerRigidBody.velocity.x, 10f, 0f);
				Instantiate(stompParticle, transform.position, transform.rotation);

			}
		}
	}
}
