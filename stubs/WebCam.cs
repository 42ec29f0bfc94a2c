// Stand-in for the webcam (WebCamTexture, WebCamDevice): a device with one front-facing camera,
// unless a test sets devices. Play and Stop record whether the texture plays; no picture is captured.
namespace UnityEngine
{
	public struct WebCamDevice
	{
		public string name { get; internal set; }
		public bool isFrontFacing { get; internal set; }
	}

	public class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices = { new WebCamDevice { name = "Front Camera", isFrontFacing = true } };
		public string deviceName { get; }
		public bool isPlaying { get; private set; }
		public WebCamTexture(string deviceName) { this.deviceName = deviceName; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
