// Stand-in for Android's Java calls (AndroidJavaClass, AndroidJavaObject) on a device: it answers
// the calls AndroidTVController makes with Android's values. The device is a phone (current mode
// type 1) unless a test sets currentModeType to 4, UI_MODE_TYPE_TELEVISION.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>The UI mode type the device's UiModeManager reports.</summary>
		public static int currentModeType = 1;
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public T Call<T>(string methodName, params object[] args)
		{
			if (className == "android.app.Activity" && methodName == "getSystemService" && args.Length == 1
				&& args[0] is AndroidJavaObject service && service.className == "uimode")
				return (T)(object)new AndroidJavaObject("android.app.UiModeManager");
			if (className == "android.app.UiModeManager" && methodName == "getCurrentModeType")
				return (T)(object)currentModeType;
			throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			switch (className + "." + fieldName)
			{
				case "com.unity3d.player.UnityPlayer.currentActivity": return (T)(object)new AndroidJavaObject("android.app.Activity");
				case "android.content.Context.UI_MODE_SERVICE": return (T)(object)new AndroidJavaObject("uimode");
				case "android.content.res.Configuration.UI_MODE_TYPE_TELEVISION": return (T)(object)4;
			}
			throw new InvalidOperationException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}
	}
}
