using System;
using System.Collections.Generic;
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
/// Each frame it also does the part of the engine's physics that its scenes need: gravity, and
/// landing on the top of the Ground layer.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.frameEnded += Physics;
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
				if (!Host.Press(words[1]) && !Host.Press(words[1] + "Button"))
				{
					var found = GameObject.Find(words[1]) ?? GameObject.Find(words[1] + "Button");
					bool button = found != null && found.GetComponent<UnityEngine.UI.Button>() != null;
					Console.WriteLine(button ? words[1] + " can't be pressed" : "no button " + words[1]);
				}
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

	static HashSet<Rigidbody2D> resting = new HashSet<Rigidbody2D>();

	/// <summary>Every dynamic body falls with Unity's gravity; one that comes down onto the top of
	/// a Ground collider rests there and gets that contact's OnCollisionEnter2D when it lands.</summary>
	static void Physics()
	{
		int ground = LayerMask.NameToLayer("Ground");
		var landed = new HashSet<Rigidbody2D>();
		foreach (var body in UnityEngine.Object.FindObjectsOfType<Rigidbody2D>())
		{
			if (body.isKinematic || body.gravityScale <= 0f) continue;
			body.velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * body.gravityScale * Time.deltaTime);
			var box = body.GetComponent<BoxCollider2D>();
			if (box == null || body.velocity.y > 0f) continue;
			Vector3 at = body.transform.position;
			foreach (var floor in UnityEngine.Object.FindObjectsOfType<BoxCollider2D>())
			{
				Vector3 top = floor.transform.position + new Vector3(0f, floor.size.y / 2f, 0f);
				float bottom = at.y - box.size.y / 2f;
				if (floor.gameObject.layer != ground || !floor.enabled || floor.gameObject == body.gameObject
					|| Math.Abs(at.x - top.x) >= (box.size.x + floor.size.x) / 2f || bottom > top.y || bottom <= top.y - floor.size.y) continue;
				body.transform.position = new Vector3(at.x, top.y + box.size.y / 2f, at.z);
				body.velocity = new Vector2(body.velocity.x, 0f);
				landed.Add(body);
				if (!resting.Contains(body)) Host.Contact(body.gameObject, floor.gameObject, "OnCollisionEnter2D");
				break;
			}
		}
		resting = landed;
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
