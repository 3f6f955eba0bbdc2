// Test helper: each test gets its own save folder and a fresh stand-in engine with the host's scenes.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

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
		Vungle.viewerSkips = false;
	}

	/// <summary>Loads a scene as the game would and runs its first frame (Start).</summary>
	protected static void Load(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Step();
	}

	/// <summary>Saves the stage selection as StageSelectDialog does and loads the play scene.</summary>
	protected static void StartStage(int stage)
	{
		SaveManager.saveSelectedStage("mapData" + stage);
		SaveManager.saveSelectedStageNumber(stage);
		Load("ScenePlayingGame");
	}

	/// <summary>Starts a stage and steps until the intro banner hands over to play.</summary>
	protected static PlayerControl StartPlaying(int stage)
	{
		StartStage(stage);
		var player = Object.FindObjectOfType<PlayerControl>();
		Assert.True(Engine.StepUntil(() => player.getState() == PLAYER_STATE.PLAYINGGAME, 600));
		return player;
	}

	/// <summary>Drops the heroine below the course and steps until the fall is counted and handled.</summary>
	protected static void Fall(PlayerControl player)
	{
		uint dead = player.CountOfDead();
		player.transform.position = new Vector3(0f, -31f, -20f);
		Assert.True(Engine.StepUntil(() => player.CountOfDead() == dead + 1 && player.getState() != PLAYER_STATE.FALL, 10));
	}

	public void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
