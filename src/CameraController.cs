using UnityEngine;

/// <summary>
/// Follows the player while followTarget is set, looking followAhead units ahead in the direction
/// the player faces and catching up at smoothing. Cutscenes and bosses change the look-ahead, turn
/// it to a fixed point (meluIsTarget) or shake it.
/// </summary>
public class CameraController : MonoBehaviour {
	private PlayerController thePlayer;

	public bool followTarget;
	public float followAhead;
	public float smoothing;
	[HideInInspector]
	public float initialFollowAhead, initialSmoothing;
	// Set while the player respawns; LevelManager sets the faster smoothing itself.
	public bool hasDied;
	// Keeps the look-ahead to the right whatever way the player faces.
	public bool leaveSpaceOnRight;
	public float verticalOffset;

	public bool meluIsTarget;
	public Vector3 targetPosition;

	public float shakeDuration = 0.3f;
	private float shakeTimer, shakeAmount;

	void Awake () {
		// Kept before any Start can call UpdateFollowAhead, so the framing can be restored.
		initialFollowAhead = followAhead;
		initialSmoothing = smoothing;
	}

	void Start () {
		thePlayer = FindObjectOfType<PlayerController>();
	}

	void Update () {
		if (meluIsTarget) {
			MoveTowards(new Vector3(targetPosition.x, targetPosition.y, transform.position.z));
		} else if (followTarget && thePlayer != null) {
			float ahead = followAhead;
			if (thePlayer.transform.localScale.x < 0f && !leaveSpaceOnRight) {
				ahead = -followAhead;
			}
			MoveTowards(new Vector3(thePlayer.transform.position.x + ahead, thePlayer.transform.position.y + verticalOffset, transform.position.z));
		}

		if (shakeTimer > 0f) {
			shakeTimer -= Time.deltaTime;
			transform.position += new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
		}
	}

	void MoveTowards (Vector3 goal) {
		transform.position = Vector3.Lerp(transform.position, goal, smoothing * Time.deltaTime);
	}

	public void UpdateFollowAhead (float newFollowAhead, float newSmoothing) {
		followAhead = newFollowAhead;
		smoothing = newSmoothing;
	}

	/// <summary>
	/// Shakes the camera by up to amount in each direction for shakeDuration seconds.
	/// </summary>
	public void Screenshake (float amount) {
		shakeAmount = amount;
		shakeTimer = shakeDuration;
	}

	/// <summary>
	/// Puts the camera back where it was before a shake and ends the shake.
	/// </summary>
	public void ResetPosition (Vector3 position) {
		shakeTimer = 0f;
		transform.position = position;
	}
}
