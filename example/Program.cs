using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part for the scenes of the main path. Reads one command a line
/// from standard input and runs frames of 1/60 s:
///   KEY N      hold a key (e.g. RightArrow, Space, LeftControl, Escape) for N frames
///   wait N     N frames with no key
///   press NAME press the UI button of that name
///   touch A B  deliver a contact between the objects named A and B
/// After each line it prints the scene, the player's position, health, lives, coins and speech.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.Load("LanguageSelect");
		Host.Frame();
		Report("start");
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			int frames;
			if (words[0] == "press" && words.Length == 2)
			{
				if (!Host.Press(words[1]) && !Host.Press(words[1] + "Button")) Console.WriteLine("no button " + words[1]);
				Host.Frame();
				Host.Frame();
			}
			else if (words[0] == "touch" && words.Length == 3)
			{
				GameObject a = GameObject.Find(words[1]), b = GameObject.Find(words[2]);
				if (a == null || b == null) Console.WriteLine("no object " + (a == null ? words[1] : words[2]));
				else Host.Contact(a, b);
				Host.Frame();
			}
			else if (words.Length == 2 && int.TryParse(words[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out frames))
			{
				bool hold = words[0] != "wait";
				if (hold) Host.Key(words[0], true);
				for (int i = 0; i < frames && !Host.quit; i++) Host.Frame();
				if (hold) Host.Key(words[0], false);
			}
			else
			{
				Console.WriteLine("?? " + line);
				continue;
			}
			Report(line);
		}
	}

	static void Report(string line)
	{
		var player = UnityEngine.Object.FindObjectOfType<PlayerController>();
		var manager = UnityEngine.Object.FindObjectOfType<LevelManager>();
		string text = "[" + SceneManager.GetActiveScene().name + "] " + line;
		if (player != null) text += " | player " + player.transform.position;
		if (manager != null)
		{
			text += " health " + manager.currentHealth + " lives " + manager.currentLives + " coins " + manager.coinCount;
			if (manager.speechText.text != "") text += " says \"" + manager.speechText.text + "\"";
		}
		Console.WriteLine(text);
	}
}
