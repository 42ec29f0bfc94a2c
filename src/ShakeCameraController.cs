using UnityEngine;

public class ShakeCameraController : MonoBehaviour {
	
	private CameraController theCamera;
	public float shakeAmount;
	
	
	// Use this for initialization
	void Start () {
		theCamera = FindObjectOfType<CameraController>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Passes this object's own shake amount, so each source can shake by a different strength.
	/// </summary>
	public void ShakeCamera(){
		theCamera.Screenshake(shakeAmount);
	}
}
