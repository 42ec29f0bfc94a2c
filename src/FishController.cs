/*
 * Makes a fish that rests at its start height and leaps while the player is within
 * distanceToAwake. A countdown with a randomized interval spaces the jumps, and the fish tilts
 * according to its vertical speed. A splash is spawned when it comes back down nose-first into
 * water.
 */
using UnityEngine;

public class FishController : MonoBehaviour {

	private PlayerController thePlayer;
	public float distanceToAwake;
	public float forceY;
	private Rigidbody2D myRigidBody;
	private bool outOfWater;
	public GameObject splashParticle;
	public GameObject burstParticle;
	public float timeBetweenJumps;
	private float counter;
	private AudioSource fishBiteSound;
	private Vector3 initialPosition;
	
	// Use this for initialization
	void Start () {
		myRigidBody = GetComponent<Rigidbody2D>();
		fishBiteSound = GetComponent<AudioSource>();
		thePlayer = FindObjectOfType<PlayerController>();
		initialPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Acts as a floor: the fish is never allowed below its start height, which is also where a
		// jump can begin.
		if (transform.position.y < initialPosition.y)
		{
			transform.position = new Vector3(transform.position.x, initialPosition.y, 0f);
		}
		if (Vector2.Distance(transform.position, thePlayer.transform.position) < distanceToAwake)
		{
			counter -= Time.deltaTime;
			if (transform.position.y <= initialPosition.y && counter <=0)
			{
				FishJump();
				// The fish switches to the Enemies layer on its first jump.
				gameObject.layer = LayerMask.NameToLayer("Enemies");
			}
		}

		if (myRigidBody.velocity.y < 0)
		{
			float angle = 0f;
			// Lerp clamps its factor to 0–1, so the tilt reaches 90° only at a falling speed of 12
			// or more; for example, -6 gives 45°. Only a full 90° dive sets outOfWater, which is
			// what allows a splash.
			angle = Mathf.Lerp(0f, 90f, Mathf.Abs(myRigidBody.velocity.y / 12f));
			transform.rotation = Quaternion.Euler(0f, 0f, angle);
			if (angle == 90f)
			{
				outOfWater = true;
			}
		}
		else if (myRigidBody.velocity.y > 0)
		{
			float angle = 0f;
			angle = Mathf.Lerp(0f, -90f, Mathf.Abs(myRigidBody.velocity.y / 12f));
			transform.rotation = Quaternion.Euler(0f, 0f, angle);
		}
	}

	void FishJump()
	{
		myRigidBody.velocity = new Vector3(0, forceY * Random.Range(0.9f, 1.1f), 0f);
		fishBiteSound.Play();
		// The next jump waits 80 to 120 percent of timeBetweenJumps, counted only while the player
		// stays in range.
		counter = timeBetweenJumps * Random.Range(0.8f, 1.2f);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Water"  && outOfWater)
		{
			Instantiate(splashParticle, transform.position, transform.rotation);
			outOfWater = false;
		}
		if (other.tag == "Bullet")
		{
			Instantiate(burstParticle, transform.position, transform.rotation);
		}
	}
}
