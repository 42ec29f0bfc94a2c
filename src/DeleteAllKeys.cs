using UnityEngine;

public class DeleteAllKeys : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Wipes every saved PlayerPrefs key, not just this game's settings.
	/// </summary>
	public void DeleteAllPlayerPrefs () {
		PlayerPrefs.DeleteAll ();
	}
}
