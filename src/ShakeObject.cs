using UnityEngine;

public class ShakeObject : MonoBehaviour {
	public float shakeAmount;
	Vector3 shakeActive;
	public float shakeDecay;
	// Use this for initialization
	void Start () {
		
	}
	
	
	/// <summary>
	/// Runs after Update so the offset is added after other movement this frame.
	/// </summary>
	void LateUpdate () {
		// Last frame's offset is taken off first, so the object shakes around where it began.
		transform.position -= shakeActive;
		if(shakeAmount > 0f){
			shakeActive = new Vector3(Random.Range(-shakeAmount, shakeAmount),Random.Range(-shakeAmount, shakeAmount),0f);
			shakeAmount -= shakeDecay * Time.deltaTime;
		}
		else{
			shakeActive = Vector3.zero;
		}
		transform.position += shakeActive;
	}
}
