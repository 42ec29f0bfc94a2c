/*
 * Moves objectToMove back and forth between two points at moveSpeed units per second.
 */
using UnityEngine;

public class MovingObject : MonoBehaviour {
	public GameObject objectToMove;
	public Transform startPoint, endPoint;
	public float moveSpeed;

	Vector3 currentTarget;

	void Start() {
		currentTarget = endPoint.position;
	}

	void Update() {
		//Movement
		objectToMove.transform.position = Vector3.MoveTowards(objectToMove.transform.position, currentTarget, moveSpeed * Time.deltaTime);

		//Switch
		if (objectToMove.transform.position == endPoint.position) {
			// MoveTowards lands exactly on its target, so the exact position comparison flips the
			// direction as soon as an end point is reached.
			currentTarget = startPoint.position;
		} else if (objectToMove.transform.position == startPoint.position) {
			currentTarget = endPoint.position;
		}
	}
}
