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

	/// <summary>A new object with the given components, optionally under a parent.</summary>
	protected static GameObject Make(string name, Vector3 position, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		foreach (var type in components) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
		return go;
	}

	protected static GameObject Make(string name, params Type[] components) { return Make(name, Vector3.zero, components); }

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
