/*
 * Fires a rocket upward with a random velocity, 18 to 28 up and -3 to 3 sideways. Once it falls
 * faster than 1 unit per second it spawns the explosion prefab and destroys itself; hasBurst keeps
 * this to a single burst.
 */
using UnityEngine;

public class FireWorks : MonoBehaviour {
private Rigidbody2D myRigidBody;
private float yForce;
private float xforce;
private bool hasBurst;
public GameObject fireWorksExplode;

// Use this for initialization
void Start () {
	myRigidBody = GetComponent<Rigidbody2D>();
	yForce = Random.Range(18f, 28f);
	xforce = Random.Range(-3f, 3f);
	myRigidBody.velocity = new Vector3 (xforce, yForce, 0f);
}

// Update is called once per frame
void Update () {
	if (myRigidBody.velocity.y < -1f && hasBurst == false)
	{
		hasBurst = true;
		Burst();
	}
}

	void Burst()
	{
		Instantiate(fireWorksExplode, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
