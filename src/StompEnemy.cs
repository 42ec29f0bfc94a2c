/*
 * A trigger on a child object. Touching an Enemy shakes the camera, spawns a stomp effect and
 * destroys that enemy. It then sets the upward speed of the parent's Rigidbody2D to bounceForce.
 */
using UnityEngine;

public class StompEnemy : MonoBehaviour {

	private Rigidbody2D playerRigidBody;
	public float bounceForce;
	private ShakeCameraController theCameraShaker;
	public GameObject stompParticle;

	// Use this for initialization
	void Start () {
		playerRigidBody = transform.parent.GetComponent<Rigidbody2D>();
		theCameraShaker = GetComponent<ShakeCameraController>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Enemy")
		{
			theCameraShaker.ShakeCamera();
			Instantiate(stompParticle, other.transform.position, other.transform.rotation);
			Destroy(other.gameObject);
			// Horizontal speed is kept; only the vertical part is replaced.
			playerRigidBody.velocity = new Vector3 (playerRigidBody.velocity.x, bounceForce, 0f);
		}
	}
}
