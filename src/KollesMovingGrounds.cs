/*
 * Moves a platform between two points 5 units apart. An index-0 platform starts at the bottom and
 * first heads up; any other index starts at the top and first heads down. SwitchPositions makes
 * one trip, after which the target flips for the next call. GoDown sends the platform to its
 * bottom point and keeps it there. Only index-0 platforms fetch the rock sound, and every play of
 * it is guarded by the same index check.
 */
using UnityEngine;

public class KollesMovingGrounds : MonoBehaviour {

	public int myIndex;		//0 = bottom, 1 = top

	private AudioSource rockSound;

	private Vector3 bottomPosition;
	private Vector3 topPosition;
	private Vector3 targetPosition;

	public float speed;

	public bool changePosition;
	private bool goDown;

	// Use this for initialization
	void Start () {
		if (myIndex == 0) {
			bottomPosition = this.transform.position;
			topPosition = new Vector3 (this.transform.position.x, this.transform.position.y + 5f, 0f);
			targetPosition = topPosition;
			rockSound = GetComponent<AudioSource> ();
		} else {
			topPosition = this.transform.position;
			bottomPosition = new Vector3 (this.transform.position.x, this.transform.position.y - 5f, 0f);
			targetPosition = bottomPosition;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (changePosition) {
			
			this.transform.position = Vector3.MoveTowards (this.transform.position, targetPosition, speed * Time.deltaTime);

			// Exact equality works here because MoveTowards returns the target position itself on
			// the frame it arrives.
			if (this.transform.position == targetPosition) {
				changePosition = false;
				if (this.transform.position == topPosition) {
					targetPosition = bottomPosition;
				} else {
					targetPosition = topPosition;
				}
			}
		} else if (goDown) {
			// Runs only while changePosition is false; a later SwitchPositions call would take
			// over again.
			targetPosition = bottomPosition;
			this.transform.position = Vector3.MoveTowards (this.transform.position, targetPosition, speed * Time.deltaTime);
		}
	}


	public void SwitchPositions() {
		changePosition = true;
		if (myIndex == 0) {
			rockSound.Play ();
		}
	}

	public void GoDown() {
		changePosition = false;
		goDown = true;
		if (myIndex == 0) {
			rockSound.Play ();
		}
	
	}

}
