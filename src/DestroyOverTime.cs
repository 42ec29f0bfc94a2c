/*
 * Counts lifeTime down each frame and destroys the object once the value drops below zero.
 */
using UnityEngine;

public class DestroyOverTime : MonoBehaviour {

	public float lifeTime;

	void Start () {
	
	}
	
	void Update () {

		lifeTime -= Time.deltaTime;

		if (lifeTime < 0) {
			Destroy (gameObject);
		}
	
	}
}
