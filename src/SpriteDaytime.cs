/*
 * On non-bonus levels, picks the sprite at the level manager's dayTime index once at start. Bonus
 * levels keep the sprite as set in the scene.
 */
using UnityEngine;

public class SpriteDaytime : MonoBehaviour {

	private SpriteRenderer theSpriteRenderer;
	public Sprite[] mySprite;
	private LevelManager theLevelManager;

	// Use this for initialization
	void Start () {
		theLevelManager = FindObjectOfType<LevelManager> ();
		if (theLevelManager.isBonusLevel == false)
		{
			theSpriteRenderer = GetComponent<SpriteRenderer> ();
			SetDaytimeSprite ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void SetDaytimeSprite()
	{
		theSpriteRenderer.sprite = mySprite[theLevelManager.dayTime];
	}
}
