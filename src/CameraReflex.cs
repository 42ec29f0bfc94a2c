using UnityEngine;

public class CameraReflex: MonoBehaviour
{
	private OLDTVTube _oldtvtube;
	private WebCamTexture wc;
	
	
	void Start()
	{

		_oldtvtube = GetComponent<OLDTVTube>();

		
		// Get the first front-facing camera; with no webcam the tube gets no reflex
		if (WebCamTexture.devices.Length == 0) return;
		string cameraName = WebCamTexture.devices[0].name; 
		foreach (WebCamDevice device in WebCamTexture.devices)
		{
			if (device.isFrontFacing)
			{
				cameraName = device.name;
				break;
			}
		}
		Debug.Log("Using " + cameraName + " as webcam");
		
		
		// Init the webcam
		wc = new WebCamTexture(cameraName);

		
		// Assign it on the tube
		_oldtvtube.reflex = wc;
		
		// Go!
		wc.Play();
	}

	// Releases the camera when the object goes or the scene changes
	void OnDestroy()
	{
		if (wc != null) wc.Stop();
	}
	
}
