/*
 * Keeps the Melusina sprite facing the player until Dive is called. Dive hands the camera to a
 * fixed end point, throws the body up and to the right under gravity, and this object spawns a
 * splash whenever it enters water.
 */
using UnityEngine;

public class MelusinaAttached : MonoBehaviour {
	private Animator myAnim;
	private Rigidbody2D myRigidBody;

	//Camera
	private CameraController theCamera;
	public Transform cameraEndPosition;

	//Player
	private PlayerController thePlayer;

	//Bool
	public bool isAlive;
	private bool lookLeft;

	//Thunderpanel
	private GameObject thunderPanel;

	public GameObject splash;

	void Start() {
		myAnim = GetComponent<Animator>();
		myRigidBody = GetComponent<Rigidbody2D>();

		thePlayer = FindObjectOfType<PlayerController>();
		theCamera = FindObjectOfType<CameraController>();

		isAlive = true;
	}

	void Update() {
		if (isAlive) {
			if (thePlayer != null) {
				if (transform.position.x - thePlayer.transform.position.x > 0) {
					lookLeft = true;
				} else {
					lookLeft = false;
				}
			}

			myAnim.SetBool("Left", lookLeft);
		}
	}

	/// <summary>
	/// After Dive, isAlive is false, so Update stops flipping the facing. The player's vertical
	/// velocity is zeroed and its horizontal velocity is set to its moveSpeed.
	/// </summary>
	public void Dive() {
		//Camera
		theCamera.meluIsTarget = true;
		theCamera.targetPosition = cameraEndPosition.position;
		theCamera.UpdateFollowAhead(0f, 2f);

		//Animator
		isAlive = false;
		myAnim.SetBool("Left", false);
		myAnim.SetTrigger("Dive");

		//Gravity
		myRigidBody.gravityScale = 1f;
		myRigidBody.velocity = new Vector3(8f, 10f, 0f);
		thePlayer.myRigidBody.velocity = new Vector3(thePlayer.moveSpeed, 0f, 0f);

		//ThunderPanel desactivation
		if (GameObject.Find("ThunderPanel") != null) { thunderPanel = GameObject.Find("ThunderPanel"); }
		// GameObject.Find only returns active objects. The panel is remembered once found and then
		// deactivated; if it was never found, nothing happens.
		if (thunderPanel != null) { thunderPanel.SetActive(false); }
	}

	void OnTriggerEnter2D(Collider2D other) {
		//Splash
		if (other.tag == "Water") {
			Instantiate(splash, transform.position, transform.rotation);
		}
	}
}
