/*
 * Plays an explosion sound at a random pitch on start, then steps through seven sprite frames as a
 * one-second counter runs down, and finally destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Explosion : MonoBehaviour {

	private AudioSource explosionSound;

	private SpriteRenderer theSpriteRenderer;

	public Sprite sprite1;
	public Sprite sprite2;
	public Sprite sprite3;
	public Sprite sprite4;
	public Sprite sprite5;
	public Sprite sprite6;
	public Sprite sprite7;

	/// <summary>
	/// Starting at 1 gives the first frame 0.2 s on screen and each later frame 0.1 s.
	/// </summary>
	private float counter = 1f;

	void Start () {

		theSpriteRenderer = GetComponent<SpriteRenderer> ();

		explosionSound = GetComponent<AudioSource> ();

		explosionSound.pitch = Random.Range (0.8f, 1.4f);

		explosionSound.Play ();
	}
	
	void Update () {

		counter -= Time.deltaTime;

		// From 1 down to 0.2 the frames advance; between 0.2 and zero the last frame stays, and
		// below zero the object is removed.
		if (counter > 0.8f && counter < 1f) {
			theSpriteRenderer.sprite = sprite1;
		} else if (counter > 0.7f) {
			theSpriteRenderer.sprite = sprite2;
		} else if (counter > 0.6f) {
			theSpriteRenderer.sprite = sprite3;
		} else if (counter > 0.5f) {
			theSpriteRenderer.sprite = sprite4;
		} else if (counter > 0.4f) {
			theSpriteRenderer.sprite = sprite5;
		}else if (counter > 0.3f) {
			theSpriteRenderer.sprite = sprite6;
		}else if (counter > 0.2f) {
			theSpriteRenderer.sprite = sprite7;
		}else if (counter < 0f) {
			Destroy (gameObject);
		}

	}
}
