using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartCoroutine(GoToMainMenuCo());
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Returns to the main menu after five seconds on the game-over screen.
	/// </summary>
	IEnumerator GoToMainMenuCo()
	{
		yield return new WaitForSeconds(5.0f);
		SceneManager.LoadScene("MainMenu");
	}
}
