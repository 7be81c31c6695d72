using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh world of the engine stand-in, with its own empty settings.</summary>
public abstract class World : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();

	protected World()
	{
		Host.Quiet = true;
		Host.NewWorld(prefs);
		UnityEngine.Random.InitState(7);
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	protected static void Touch(TouchPhase phase, float x, float y)
	{
		Host.SetTouch(phase, x, y);
		Host.Frame();
	}

	protected static void Tap(float x, float y)
	{
		Touch(TouchPhase.Began, x, y);
		Touch(TouchPhase.Ended, x, y);
	}

	protected static void Touch(TouchPhase phase, Vector3 at) => Touch(phase, at.x, at.y);

	protected static void Tap(Vector3 at) => Tap(at.x, at.y);

	/// <summary>Loads the scene and runs past the splash to the menu.</summary>
	protected static void Menu()
	{
		GameScene.Load();
		Host.Run(2.5f);
	}

	protected static bool Printed(string line) => Host.Printed.Contains(line);

	protected static GameObject Find(string name) => Host.Objects.LastOrDefault(g => g.name == name && g.activeInHierarchy);
}
