/*
 * Asks the Android UI mode service at start whether the device is in television mode, and saves
 * the answer under the "AndroidTV" PlayerPrefs key as 1 for yes and 0 for no.
 */
using UnityEngine;

public class AndroidTVController : MonoBehaviour
{

	void Start()
	{
		AndroidTVCheck();
	}
	// Update is called once per frame
	void Update()
	{

	}

	void AndroidTVCheck()
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context"); 
		AndroidJavaObject uiModeService = contextClass.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE"); 
		// The service comes from the current Unity activity. Its mode type is compared with the
		// television constant read from Configuration at run time, not with a hard-coded number.
		AndroidJavaObject systemService = currentActivity.Call<AndroidJavaObject>("getSystemService", uiModeService); 
		int uiType = systemService.Call<int>("getCurrentModeType");
		AndroidJavaClass configurationClass = new AndroidJavaClass("android.content.res.Configuration");
		int UI_MODE_TYPE_TELEVISION = configurationClass.GetStatic<int>("UI_MODE_TYPE_TELEVISION");

		if (UI_MODE_TYPE_TELEVISION == uiType)
		{
			Debug.Log("This is an AndroidTV device");
			PlayerPrefs.SetInt("AndroidTV", 1);
		}
		else
		{
			Debug.Log("This is NOT an AndroidTV device");
			PlayerPrefs.SetInt("AndroidTV", 0);
		}
	}
}
