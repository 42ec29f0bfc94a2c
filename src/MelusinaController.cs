/*
 * Passes one-shot flags that are set from outside on to the Animator, and spawns splash particles
 * at a spawner transform.
 */
using UnityEngine;
using System.Collections;

public class MelusinaController : MonoBehaviour {
	private Animator myAnim;

	public bool isDiving;
	public bool isSplashing;
	private int splashCount;

	public GameObject splashParticle;
	public Transform splashParticleSpawner;

	void Start() {
		myAnim = GetComponent<Animator>();
	}

	void Update() {
		//Dive
		if (isDiving) {
			// Only a true value is ever forwarded before the flag is cleared, so the animator's
			// IsDiving stays true once set.
			myAnim.SetBool("IsDiving", isDiving);
			isDiving = false;
		}

		//Splash
		if (isSplashing && splashCount == 0) {
			// splashCount limits this to one splash per instance, even if isSplashing is set again
			// later.
			Splash();
			splashCount++;
		}
	}

	void Splash() {
		Instantiate(splashParticle, splashParticleSpawner.transform.position, splashParticleSpawner.transform.rotation);
		isSplashing = false;
	}

	IEnumerator Destroy() {
		yield return new WaitForSeconds(3f);
		Destroy(gameObject);
	}
}
