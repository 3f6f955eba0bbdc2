// Test helper: each test gets its own save folder and a fresh stand-in engine with the host's scenes.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "kohane-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		Engine.Reset();
		Scenes.RegisterAll();
	}

	/// <summary>Loads a scene as the game would and runs its first frame (Start).</summary>
	protected static void Load(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Step();
	}

	public void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
