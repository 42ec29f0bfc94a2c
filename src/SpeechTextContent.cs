using UnityEngine;

public class SpeechTextContent : MonoBehaviour {

	LevelManager theLevelManager;
	public string[] textToDisplay;
	// Use this for initialization
	void Start () {
		theLevelManager = FindObjectOfType<LevelManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player"){
			// Shown once: the trigger is destroyed right after handing its text to the level
			// manager.
			theLevelManager.textToDisplay = textToDisplay[theLevelManager.activeLanguage];
			theLevelManager.UpdateSpeechText();
			Destroy(gameObject);
		}
	}
}
