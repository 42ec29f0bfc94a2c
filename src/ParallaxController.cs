using UnityEngine;

public class ParallaxController : MonoBehaviour {
	public Transform[] backgrounds;  
	private float[] parallaxScales;  
	public float smoothing;       

	private Vector3 previousCameraPosition; 
	//Store the previous position of camera at the beginng

	// Use this for initialization
	void Start () {
		previousCameraPosition = transform.position;

		//Organise array
		parallaxScales = new float[backgrounds.Length];

		//Calculate parallaxscale
		for (int i = 0; i < parallaxScales.Length; i++) {
			// Layers further back (more negative z) get a larger scale; z of -10 gives scale 10.
			parallaxScales [i] = backgrounds [i].position.z * -1;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (parallaxScales != null) { 
			//Loop through all background layer
			for (int i = 0; i < backgrounds.Length; i++) {
				// Moves each layer by the camera's frame delta times scale over smoothing; with
				// scale 10 and smoothing 20, a 1-unit camera step shifts the layer 0.5 units.
				Vector3 parallaxX = (previousCameraPosition - transform.position) * (parallaxScales [i] / smoothing);

				backgrounds [i].position = new Vector3 (backgrounds [i].position.x + parallaxX.x, backgrounds [i].position.y + parallaxX.y, backgrounds [i].position.z);
			}

			//Update new calculated values
			previousCameraPosition = transform.position;
		}
	}
}
