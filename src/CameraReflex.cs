using UnityEngine;

public class CameraReflex: MonoBehaviour
{
	private OLDTVTube _oldtvtube;
	
	
	void Start()
	{

		_oldtvtube = GetComponent<OLDTVTube>();

		
		// Get the first front-facing camera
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
		WebCamTexture wc = new WebCamTexture(cameraName);

		
		// Assign it on the tube
		_oldtvtube.reflex = wc;
		
		// Go!
		wc.Play();
	}
	
}
