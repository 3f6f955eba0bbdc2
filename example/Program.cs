// Host part: starts ScenePlayingGame for a stage (default 1), holds the stick forward, and plays
// until the goal or the game over; prints the result and the saved record.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int stage = args.Length > 0 ? int.Parse(args[0]) : 1;
		Scenes.RegisterAll();
		// the selection, as StageSelectDialog saves it
		SaveManager.saveSelectedStage("mapData" + stage);
		SaveManager.saveSelectedStageNumber(stage);
		SaveManager.saveStageKind(stage);
		Engine.LoadScene("ScenePlayingGame");

		var result = Play(180f);
		var time = UnityEngine.Object.FindObjectOfType<TimeValue>();
		var player = UnityEngine.Object.FindObjectOfType<PlayerControl>();
		var record = SaveManager.loadStageRecord(stage);
		Console.WriteLine("stage " + stage + ": " + result);
		Console.WriteLine("time left " + time.leftTime.ToString("F1") + " s, lives " + UnityEngine.Object.FindObjectOfType<MyLife>().nokori_life
			+ ", longest combo " + player.longestCombo + ", coins " + UnityEngine.Object.FindObjectOfType<CoinDisplay>().coin);
		if (result != "goal") return 1;
		Console.WriteLine("rank " + GameMain.currentRank);
		Console.WriteLine("saved record: score " + record.totalScore + ", time " + record.time.ToString("F2") + " s, life " + record.life
			+ ", combo " + record.combo + ", rank " + record.rank + "; coins banked " + SaveManager.loadCoinCount());
		return 0;
	}

	/// <summary>Holds the stick forward once play starts and steps until the goal or game over.</summary>
	public static string Play(float maxSeconds)
	{
		var hopping = UnityEngine.Object.FindObjectOfType<SceneHopping>();
		bool pressed = false;
		for (float t = 0f; t < maxSeconds; t += Engine.FrameTime)
		{
			var state = UnityEngine.Object.FindObjectOfType<PlayerControl>();
			if (state != null && state.getState() == PLAYER_STATE.GOAL) return "goal";
			if (state == null || state.getState() == PLAYER_STATE.GAME_OVER) return "game over";
			if (!pressed && state.getState() == PLAYER_STATE.PLAYINGGAME)
			{
				PushStickForward();
				pressed = true;
			}
			Engine.Step();
		}
		return "time out";
	}

	/// <summary>Touches the screen and pushes the stick up, as HoppingJoypad reads it (one frame passes).</summary>
	public static void PushStickForward()
	{
		Input.mousePosition = new Vector3(500f, 300f, 0f);
		Input.mouseButton[0] = Input.mouseButtonDown[0] = true;
		Engine.Step();
		Input.mouseButtonDown[0] = false;
		Input.mousePosition = new Vector3(500f, 400f, 0f);
	}
}
