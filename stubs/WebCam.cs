// Stand-in for the webcam (WebCamTexture, WebCamDevice): a device with one front-facing camera.
// Play records that the texture plays; no picture is captured.
namespace UnityEngine
{
	public struct WebCamDevice
	{
		public string name { get; internal set; }
		public bool isFrontFacing { get; internal set; }
	}

	public class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "Front Camera", isFrontFacing = true } }; } }
		public string deviceName { get; }
		public bool isPlaying { get; private set; }
		public WebCamTexture(string deviceName) { this.deviceName = deviceName; }
		public void Play() { isPlaying = true; }
	}
}
