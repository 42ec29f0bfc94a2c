/*
 * A collectible whose taken state is saved under Sigi plus myIndex. One already taken deletes
 * itself in Start; on player contact it saves the flag and flies to the UI object with the same
 * name.
 */
using UnityEngine;

public class SigiCollectible : MonoBehaviour {
	
	public int myIndex;

	// Use this for initialization

	LevelManager theLevelManager;
	GameObject sigiPlaceholder;
	bool sigiTaken;
	public float collectSpeed;
	private AudioSource pickUpExtraSigi;
	void Start () {
		theLevelManager = FindObjectOfType<LevelManager>();
		sigiPlaceholder = GameObject.Find("Sigi"+myIndex);
		pickUpExtraSigi = GetComponent<AudioSource>();

		if(PlayerPrefs.GetInt("Sigi"+myIndex) == 1){
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(sigiTaken){
			transform.position = Vector3.MoveTowards(transform.position, sigiPlaceholder.transform.position, collectSpeed * Time.deltaTime);
		}
		// On arrival the bonus count goes up by one, is saved as BonusCount and pushed to the UI,
		// then the collectible is destroyed.
		if(transform.position == sigiPlaceholder.transform.position){
			theLevelManager.addBonusLife++;
			PlayerPrefs.SetInt("BonusCount", theLevelManager.addBonusLife);
			theLevelManager.UpdateSigiBonus();
			Destroy(gameObject);
		}
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player"){
			PlayerPrefs.SetInt("Sigi"+myIndex, 1);
			sigiTaken = true;
			pickUpExtraSigi.Play();
		}
	}
}
