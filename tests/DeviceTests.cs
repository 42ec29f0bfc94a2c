/*
 * Checks what the Boot scene does with device information: the AndroidTV preference follows the
 * mode the device reports, and the main camera's tube effect plays the front webcam as its
 * reflection. Static device stubs are changed only inside try blocks and are put back in finally
 * blocks, so later tests see the original values.
 */
using UnityEngine;
using Xunit;

public class DeviceTests : World
{
	[Fact]
	public void AndroidTvCheckStoresWhatTheDeviceReports()
	{
		Load("Boot", () => Scenes.Obj("AndroidTV", typeof(AndroidTVController)));
		Host.Frame();
		Assert.True(PlayerPrefs.HasKey("AndroidTV"));
		Assert.Equal(0, PlayerPrefs.GetInt("AndroidTV"));
		AndroidJavaObject.currentModeType = 4;
		try
		{
			Host.Load("Boot");
			Host.Frame();
			Assert.Equal(1, PlayerPrefs.GetInt("AndroidTV"));
		}
		finally { AndroidJavaObject.currentModeType = 1; }
	}

	[Fact]
	public void WebcamReflectionPlaysOnTheTubeAndFiltersNeedTheirShader()
	{
		Load("Boot", () =>
		{
			var camera = Scenes.Obj("Main Camera", typeof(Camera), typeof(OLDTVTube), typeof(CameraReflex));
			camera.GetComponent<OLDTVTube>().shader = new Shader();
			// This camera gets no shader, so its tube is expected to end up disabled.
			Scenes.Obj("Broken Camera", typeof(Camera), typeof(OLDTVTube));
		});
		Host.Frame();
		var tube = GameObject.Find("Main Camera").GetComponent<OLDTVTube>();
		var webcam = Assert.IsType<WebCamTexture>(tube.reflex);
		Assert.True(webcam.isPlaying);
		Assert.Equal("Front Camera", webcam.deviceName);
		Assert.True(tube.enabled);
		Assert.False(GameObject.Find("Broken Camera").GetComponent<OLDTVTube>().enabled);

		var devices = WebCamTexture.devices;
		// With an empty device list, reloading leaves the tube with no reflection texture.
		WebCamTexture.devices = new WebCamDevice[0];
		try
		{
			Host.Load("Boot");
			Host.Frame();
			Assert.Null(GameObject.Find("Main Camera").GetComponent<OLDTVTube>().reflex);
		}
		finally { WebCamTexture.devices = devices; }
	}
}
