using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh save and time scale, and small helpers that do the engine's part
/// (make objects, load a scene built by a lambda, run frames).
/// </summary>
public abstract class World : IDisposable
{
	protected World()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Host.errors.Clear();
		Scenes.Register();
	}

	/// <summary>No script threw while the test ran (the engine would only have logged it).</summary>
	public void Dispose()
	{
		Assert.Empty(Host.errors);
	}

	protected static GameObject Obj(string name, float x, params Type[] components) { return Scenes.Obj(name, new Vector3(x, 0f, 0f), components); }

	protected static GameObject Tagged(string name, string tag, float x = 0f)
	{
		var go = Obj(name, x, typeof(BoxCollider2D));
		go.tag = tag;
		return go;
	}

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>How many copies of the prefab of that name are in the scene.</summary>
	protected static int Count(string name)
	{
		int n = 0;
		foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>()) if (go.name == name + "(Clone)") n++;
		return n;
	}

	protected static void Load(string scene, Action build)
	{
		Host.Scene(scene, build);
		Host.Load(scene);
	}

	/// <summary>Runs frames of 1/60 s for the given seconds of unscaled time.</summary>
	protected static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 60f); i++) Host.Frame();
	}

	protected static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
}
