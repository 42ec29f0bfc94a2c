using UnityEngine;
using UnityEngine.UI;

public class SignText : MonoBehaviour {

	LevelManager theLevelManager;
	public Text theTextfield;

	public string[] textToDisplay;
	// Use this for initialization
	void Start () {
		theLevelManager = FindObjectOfType<LevelManager>();
		DisplayText();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void DisplayText(){
		// activeLanguage must be a valid index into textToDisplay, so each sign needs an entry for
		// every language.
		theTextfield.text = textToDisplay[theLevelManager.activeLanguage];
	}
}
