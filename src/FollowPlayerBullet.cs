using UnityEngine;

/// <summary>
/// Keeps this object on the player every frame.
/// </summary>
public class FollowPlayerBullet : MonoBehaviour {
	private PlayerController thePlayer;
	// Use this for initialization
	void Start () {
		thePlayer = FindObjectOfType<PlayerController>();
	}

	// Update is called once per frame
	void Update () {
		transform.position = thePlayer.transform.position;
	}
}
