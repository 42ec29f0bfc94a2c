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
		
		if(shakeAmount > 0f){
			shakeActive = new Vector3(Random.Range(-shakeAmount, shakeAmount),Random.Range(-shakeAmount, shakeAmount),0f);
			shakeAmount -= shakeDecay * Time.deltaTime;
		}
		else{
			shakeActive = Vector3.zero;
		}
		// The offsets are added and never removed, so the object can end up moved from where it
		// began.
		transform.position += shakeActive;
	}
}
