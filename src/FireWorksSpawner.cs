using UnityEngine;

public class FireWorksSpawner : MonoBehaviour {

	private float timer;
	public GameObject fireWorks;
	
	// Use this for initialization
	void Start () {
		timer = 0.8f;
	}
	
	// Update is called once per frame
	void Update () {
		// First launch comes after 0.8 seconds, then at random gaps of up to 1.2 seconds.
		if (timer >= 0)
		{
			timer -= Time.deltaTime;
		}
		else
		{
			SpawnFireworks();	
		}
	}

	void SpawnFireworks()
	{
		Instantiate(fireWorks, new Vector3(transform.position.x + Random.Range(-5f, 5f), transform.position.y, 0f), transform.rotation);
		timer = Random.Range(0f, 1.2f);
	}
}
