// Stand-in for Unity's UI (Text, Image, Button), event system and scene manager: the state the
// scripts set and read. Button.onClick is where the host wires and presses a button.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
		/// <summary>No rendering: the fade lands on its target alpha at once.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Action onClick;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public GameObject firstSelectedGameObject;
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	public static class SceneManager
	{
		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
		public static Scene GetActiveScene() { return new Scene { name = Host.sceneName }; }
	}
}
