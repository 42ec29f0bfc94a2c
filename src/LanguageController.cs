/*
 * Lets the player pick one of four languages, saved as index 0–3 under "Language", then fades out
 * and loads MainMenu. If a language is already saved and the scene was not entered from the menu,
 * it skips straight to MainMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LanguageController : MonoBehaviour {

	private AudioSource buttonSelect;

	public GameObject blackPanel;
	public Animator blackPanelFade;

	// Use this for initialization
	void Awake () {
		// GetInt returns 0 for a missing key, so an unset "FromMainMenu" counts as not coming from
		// the menu.
		if (PlayerPrefs.HasKey("Language") && PlayerPrefs.GetInt("FromMainMenu") == 0) {
			SceneManager.LoadScene ("MainMenu");
		}
	}

	void Start() {
		buttonSelect = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetEnglish() {
		PlayerPrefs.SetInt ("Language", 0);
		StartCoroutine (EndOfScene ());
	}

	public void SetFrench() {
		PlayerPrefs.SetInt ("Language", 1);
		StartCoroutine (EndOfScene ());
	}

	public void SetGerman() {
		PlayerPrefs.SetInt ("Language", 2);
		StartCoroutine (EndOfScene ());
	}

	public void SetLuxemburgish() {
		PlayerPrefs.SetInt ("Language", 3);
		StartCoroutine (EndOfScene ());
	}

	IEnumerator EndOfScene() {
		buttonSelect.Play ();
		blackPanel.SetActive (true);
		blackPanelFade.SetTrigger ("Fade");
		// Gives the fade animation 0.6 s to play before the scene changes.
		yield return new WaitForSeconds (0.6f);
		SceneManager.LoadScene ("MainMenu");
	}


	/// <summary>
	/// This clears every saved key, including "Language", so the language screen is no longer
	/// skipped on its next load.
	/// </summary>
	public void DeleteAllPlayerPrefs() {
		PlayerPrefs.DeleteAll ();
	}
}
