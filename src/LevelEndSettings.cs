using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text.RegularExpressions;



public class LevelEndSettings : MonoBehaviour {

	public string levelToLoad;

	private LevelManager theLevelManager;

	// Use this for initialization
	void Start () {
		theLevelManager = FindObjectOfType<LevelManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void EndLevel() {
		

		//save coin count
		PlayerPrefs.SetInt ("Coins", theLevelManager.coinCount);
		//Save lives
		PlayerPrefs.SetInt("Lives",theLevelManager.currentLives);
		//save level unlock this way we keep the data persistent on different scenes/different gameObjecct scripts

		string currentString = SceneManager.GetActiveScene ().name;
		// Every digit in the scene name is kept and joined: "Level12" gives 12. A name without
		// digits makes int.Parse throw.
		string numberString = Regex.Replace(currentString , "[^0-9]"	, string.Empty);
		int currentLevelInt = int.Parse(numberString);

		if (currentLevelInt == 0) {
			PlayerPrefs.SetInt ("Level0Done", 1);
		}

		PlayerPrefs.SetInt ("LastPlayedLevel", currentLevelInt);

		currentLevelInt++;

		// Unlocks the next level: finishing Level3 sets "Level4" to 1, the key LevelDoor reads.
		PlayerPrefs.SetInt ("Level" + currentLevelInt, 1);

		//SigiBonus data
		PlayerPrefs.SetInt("BonusCount", 0);

		for (int i = 0; i < 4; i++) {
			PlayerPrefs.SetInt ("Sigi" + i, 0);
		}

		//Save current daytime
		PlayerPrefs.SetInt("CurrentDaytime", theLevelManager.dayTime);

		SceneManager.LoadScene (levelToLoad);
	}

}
