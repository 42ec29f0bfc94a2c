using UnityEngine;

public class PlayerPrefsDelete : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Clears all saved progress when the player touches this object.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other) {
		if(other.gameObject.tag == "Player"){
			PlayerPrefs.DeleteAll();
		}
	}
}
