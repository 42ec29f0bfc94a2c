/*
 * Launches upward at a randomized speed, and on touching Ground spawns a splash above its position
 * and destroys itself.
 */
using UnityEngine;

public class KesselBullet : MonoBehaviour {
	private Rigidbody2D myRigidBody;
	public float ForceY; 
	public GameObject splashParticles;

	// Use this for initialization
	void Start () {
		// Scales the configured speed by up to ±10%, so 10 becomes anything from 9 to 11.
		ForceY = ForceY * Random.Range(0.9f, 1.1f);
		myRigidBody = GetComponent<Rigidbody2D> (); 
		myRigidBody.velocity = new Vector3 (0, ForceY, 0); 
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D (Collider2D other){
		if(other.tag == "Ground"){
			Instantiate(splashParticles, new Vector3(transform.position.x, transform.position.y+1.32f, 0), Quaternion.Euler (new Vector3(0, 0, 0)));
			Destroy (gameObject);
		}
	
	}
}
