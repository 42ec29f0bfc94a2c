using UnityEngine;

public class RandomAnimatorSpeed : MonoBehaviour {

	private Animator myAnimator;
	float randomNumber;
	// Use this for initialization
	void Start () {
		myAnimator = GetComponent<Animator>();
		// Gives each instance a slightly different animation speed, 0.9 to 1.1, so copies drift
		// out of step.
		randomNumber = Random.Range(0.9f ,1.1f);
		myAnimator.speed = randomNumber;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
