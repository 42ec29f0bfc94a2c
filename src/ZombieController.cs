/*
 * A walking enemy that paces between leftPoint and rightPoint at a speed rolled once at Start,
 * facing its direction of travel. zombieHolder tracks its position and facing. When
 * zombieToMoveRigidBody is gone, it shows its body parts once with a blast and may drop a coin or
 * scream.
 */
using UnityEngine;

public class ZombieController : MonoBehaviour {

	public GameObject zombieToMove;
	public Transform leftPoint;
	public Transform rightPoint;
	public float moveSpeed;
	public Rigidbody2D zombieToMoveRigidBody;
	public bool movingRight;
	public bool isAlive;

	public GameObject[] bodyParts;
	public GameObject zombieHolder;
	public GameObject particleBlast;
	public GameObject coin;
	private AudioSource zombieScream;
	private float zombieScreamPitch;

	// Use this for initialization
	void Start () {
		isAlive = true;
		// moveSpeed is scaled in place once, so 5 becomes 4 to 6 for this zombie.
		moveSpeed = moveSpeed * Random.Range (0.8f, 1.2f);
		if(GetComponent<AudioSource>() != null)
		{
			zombieScream = GetComponent<AudioSource>();
			zombieScreamPitch = Random.Range (0.5f, 1.5f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(zombieToMoveRigidBody != null)
		{
			// Direction flips only after the body has passed a bound, so each bound is crossed
			// slightly before the turn.
			if(movingRight == true)
			{
				if(zombieToMove.transform.position.x > rightPoint.position.x)
				{
					movingRight = false;
				}
			}
			if(movingRight == false)
			{
				if(zombieToMove.transform.position.x < leftPoint.position.x)
				{
					movingRight = true;
				}
			}

			if(movingRight == true)
			{
				zombieToMoveRigidBody.velocity = new Vector3 (moveSpeed, zombieToMoveRigidBody.velocity.y, 0f);
			}
			else
			{
				zombieToMoveRigidBody.velocity = new Vector3 (-moveSpeed, zombieToMoveRigidBody.velocity.y, 0f);
			}

			if(zombieToMoveRigidBody.velocity.x > 0)
			{
				zombieToMove.transform.localScale = new Vector3 (1f, 1f, 1f);
			}
			else if (zombieToMoveRigidBody.velocity.x < 0)
			{
				zombieToMove.transform.localScale = new Vector3 (-1f, 1f, 1f);
			}
			zombieHolder.transform.position = zombieToMove.transform.position;
			zombieHolder.transform.localScale = zombieToMove.transform.localScale;
		}
		else if(isAlive == true)
		{
			// Clearing isAlive after the first pass keeps parts, blast and drops from repeating on
			// later frames.
			EnableBodyParts();
			isAlive = false;
		}
	}

	void EnableBodyParts()
	{
		for(int i = 0; i < bodyParts.Length; i++)
		{
			bodyParts[i].gameObject.SetActive(true);
			bodyParts[i].gameObject.transform.localScale = zombieHolder.transform.localScale;
		}

		Instantiate(particleBlast, zombieHolder.transform.position, zombieHolder.transform.rotation);

		// The roll is 0 to 9: 0 or 1 drops a coin (20%), 7 to 9 scream (30%) at the pitch set in
		// Start, and 2 to 6 do nothing.
		int randomSpawn = Random.Range (0,10);

		if (randomSpawn < 2)
		{
			Instantiate(coin, zombieHolder.transform.position, zombieHolder.transform.rotation);
		}
		else if (randomSpawn > 6 && GetComponent<AudioSource>() != null)
		{
			zombieScream.pitch = zombieScreamPitch;
			zombieScream.Play();
		}
	}
}
