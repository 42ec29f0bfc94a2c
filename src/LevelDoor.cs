/*
 * Shows a level-select door as open, boss-open or closed, according to a saved flag named after
 * the door object. While the player stands within 0.3 units, it shows the level's title in the
 * current language. The title gets asterisks when that level's bonus flag is set.
 */
using UnityEngine;

public class LevelDoor : MonoBehaviour {

	private LevelManager theLevelManager;

	private string myName;

	public bool unlocked;

	public bool isBossDoor;

	public Sprite doorBottomOpen;
	public Sprite bossDoorBottomOpen;
	public Sprite doorBottomClosed;
	public SpriteRenderer doorBottom;

	public string[] levelTitles;

	private GameObject thePlayer;
	private float distanceToPlayer;

	// Use this for initialization
	void Start () {
		theLevelManager = FindObjectOfType<LevelManager> ();
		thePlayer = GameObject.Find ("SigiLevelSelect");
		myName = this.gameObject.name;


		// GetInt returns 0 for a missing key, so a door stays locked until 1 is saved under its
		// exact object name. LevelEndSettings saves these flags as "Level" plus a number.
		if (PlayerPrefs.GetInt (myName) == 1) {
			unlocked = true;
		} else {
			unlocked = false;
		}


		if (unlocked && isBossDoor) {
			doorBottom.sprite = bossDoorBottomOpen;
		} else if (unlocked) {
			doorBottom.sprite = doorBottomOpen;
		} else {
			doorBottom.sprite = doorBottomClosed;
		}
	}
	
	// Update is called once per frame
	void Update () {
		distanceToPlayer = Vector2.Distance (transform.position, thePlayer.transform.position);
		// Runs every frame the player is in range, so the title and its 30 s timer are refreshed
		// continuously. Level0 never shows the asterisk form.
		if (distanceToPlayer < 0.3f && PlayerPrefs.GetInt(myName + "SigiBonus") == 1 && myName != "Level0") {
			//add * around
			theLevelManager.textToDisplay = "* " + levelTitles[theLevelManager.activeLanguage] + " *";
			theLevelManager.textTimer = 30f;
			theLevelManager.UpdateSpeechText ();
		}else if (distanceToPlayer < 0.3f) {
			theLevelManager.textToDisplay = levelTitles[theLevelManager.activeLanguage];
			theLevelManager.textTimer = 30f;
			theLevelManager.UpdateSpeechText ();
		}
			
	}


}
