/*
 * Shows a bonus icon picked by myIndex; its sprite becomes bonusSprite once the matching Sigi key
 * is saved as 1. ActivateSigiFound blinks the icon, waits a delay that grows with myIndex, then
 * fades it while Update moves it onto the lives text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SigiBonusUI : MonoBehaviour {
	
	public int myIndex;
	Image myImage;
	public Sprite bonusSprite;
	bool all4SigisFound;

	// Use this for initialization

	GameObject livesText;
	public int livesToGive;
	LevelManager theLevelManager;
	public float collectSpeed;
	private AudioSource bonusSigi;

	bool fadeOut;
	void Start () {
		theLevelManager = FindObjectOfType<LevelManager>();
		livesText = GameObject.Find("LivesText");
		myImage = GetComponent<Image>();
		bonusSigi = GetComponent<AudioSource>();

		UpdateMySprite();
		
	}
	
	// Update is called once per frame
	void Update () {
		if(all4SigisFound){
			transform.position = Vector3.MoveTowards(transform.position, livesText.transform.position, collectSpeed * Time.deltaTime);
		}
		// MoveTowards lands exactly on the target once the remaining distance is within one step,
		// so this equality test ends the flight; only the icon with index 3 adds livesToGive.
		if(transform.position == livesText.transform.position){
			if(myIndex == 3){
				theLevelManager.AddLives(livesToGive);
			}
			
			gameObject.SetActive(false);
		}

		if(fadeOut){
			myImage.CrossFadeAlpha(0f, .3f, false);
		}
		
	}

	public void ActivateSigiFound(){
		StartCoroutine(MoveToLivesUI());
	}

	public void UpdateMySprite(){
		StartCoroutine(UpdateSigiSprite());
	}

	IEnumerator UpdateSigiSprite(){
		yield return new WaitForEndOfFrame();
		if(PlayerPrefs.GetInt("Sigi" + myIndex) == 1){
			myImage.sprite = bonusSprite;
		}
	}

	IEnumerator MoveToLivesUI(){
		yield return new WaitForSeconds(.3f);
		myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, 0f);
		yield return new WaitForSeconds(.1f);
		myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, 1f);
		yield return new WaitForSeconds(.3f);
		myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, 0f);
		yield return new WaitForSeconds(.1f);
		myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, 1f);
		yield return new WaitForSeconds(.3f);
		myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, 0f);
		yield return new WaitForSeconds(.1f);
		myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, 1f);
		// The delay is myIndex / 2 seconds, so index 0 leaves at once and index 3 after 1.5 s.
		// Pitch rises by myIndex / 3, and volume runs from 0.4 at index 0 to 0.9 at index 3.
		yield return new WaitForSeconds(myIndex / 2f);
		all4SigisFound = true;
		fadeOut = true;

		bonusSigi.pitch += 1f*(myIndex/3f);
		bonusSigi.volume = 0.4f + 0.5f*(myIndex/3f);
		bonusSigi.Play();
	}
}
