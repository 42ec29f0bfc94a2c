/*
 * When ScaleUIText is called, the object grows to 120% of its Start scale and returns to it 0.02
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScaleEffect : MonoBehaviour {

	Vector3 initialScale;
	// Use this for initialization
	void Start () {
		initialScale = transform.localScale;	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ScaleUIText(){
		transform.localScale = new Vector3(initialScale.x*1.2f, initialScale.y*1.2f, initialScale.z*1.2f);
		StartCoroutine(ResetScale());
	}
	
	IEnumerator ResetScale(){
		yield return new WaitForSeconds(.02f);
		transform.localScale = initialScale;
	}
}
