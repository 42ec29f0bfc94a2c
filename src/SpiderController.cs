/*
 * An enemy that waits until the Player enters its trigger, then runs left every frame while
 * keeping its vertical speed, with partsHolder following the body. Once spiderToMoveRigidBody is
 * gone, it shows its body parts a single time, spawns a blast and sometimes a coin. Touching a
 * KillPlane removes it.
 */
using UnityEngine;

public class SpiderController : MonoBehaviour {

	public GameObject spiderToMove;
	public Rigidbody2D spiderToMoveRigidBody;
	public float moveSpeed;
	bool active;
	private EnemyHealthController myHealth;

	public bool isAlive;
	public GameObject[] bodyParts;
	public GameObject partsHolder;

	public GameObject particleBlast;
	public GameObject coin;

	// Use this for initialization
	void Start () {
		isAlive = true;
		// Each spider gets its own speed of 0.8 to 1.2 times moveSpeed, so 5 becomes 4 to 6.
		moveSpeed = moveSpeed * Random.Range (0.8f, 1.2f);
	}
	
	// Update is called once per frame
	void Update () {
		if(active == true){
			{
				if(spiderToMoveRigidBody != null)
				{
					spiderToMoveRigidBody.velocity = new Vector3 (-moveSpeed, spiderToMoveRigidBody.velocity.y, 0f);
					partsHolder.transform.position = spiderToMove.transform.position;
				}
				else if(isAlive == true)
				{
					// Clearing isAlive keeps parts, blast and coin from repeating on later frames.
					EnableBodyParts();
					isAlive = false;
				}
			}

		}
	}

	void EnableBodyParts()
	{
		for(int i = 0; i < bodyParts.Length; i++)
		{
			bodyParts[i].gameObject.SetActive(true);
			bodyParts[i].gameObject.transform.localScale = partsHolder.transform.localScale;
		}

		Instantiate(particleBlast, partsHolder.transform.position, Quaternion.Euler (new Vector3(0f, 0f, 154)));

		// The roll is 0 to 9, so only 0 or 1 gives a coin, a 20% chance.
		int randomSpawn = Random.Range (0,10);

		if (randomSpawn < 2)
		{
			Instantiate(coin, partsHolder.transform.position + new Vector3(0f, 1f, 0f), partsHolder.transform.rotation);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "KillPlane")
		{
			Destroy (gameObject);
		}

		if (other.tag == "Player")
		{
			active = true;
		}

	}
}
