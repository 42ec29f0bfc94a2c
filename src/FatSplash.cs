/*
 * Spawns a fatSplash effect at the position of anything that enters the trigger, using this
 * object's rotation.
 */
using UnityEngine;

public class FatSplash : MonoBehaviour {

	public GameObject fatSplash;

	void Start () {
	
	}
	
	
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other) {

		Instantiate (fatSplash, other.transform.position, transform.rotation);

	}
}
