// Tests of the play scene's dialogs (ScenePlayingGame as the host builds it): lives and game over, continue,
// pause, retry, back to the world, next stage, share after the goal, and the rewarded video.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayDialogTests : GameTest
{
	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	/// <summary>Pushes the stick up (as Program.Play does) until the timer starts at the start line.</summary>
	static TimeValue CrossTheStartLine()
	{
		Program.PushStickForward();
		var time = Find<TimeValue>();
		Assert.True(Engine.StepUntil(() => time.march_time > 0f, 600));
		return time;
	}

	static void FallToGameOver(PlayerControl player)
	{
		while (!Find<MyLife>().IsZero()) Fall(player);
	}

	static RectTransform Rect(Component c) { return c.GetComponent<RectTransform>(); }

	[Fact]
	public void FallCostsALifeAndRespawnsOnTheLastPanel_NoLifeLeftIsGameOver()
	{
		var player = StartPlaying(1);
		var life = Find<MyLife>();
		int lives = life.nokori_life;
		// land on a panel away from the start: it becomes the recovery panel
		var panel = GameObject.Find("PanelCoin");
		var panelPosition = panel.transform.position;
		player.transform.position = panelPosition + Vector3.up * 2f;
		Assert.True(Engine.StepUntil(() => panel == null, 120));

		Fall(player);
		Assert.Equal(lives - 1, life.nokori_life);
		Assert.Equal(PLAYER_STATE.PLAYINGGAME, player.getState());
		Assert.Equal(panelPosition.x, player.transform.position.x, 3);
		Assert.Equal(panelPosition.z, player.transform.position.z, 3);
		Assert.Equal(panelPosition.y + 3f, player.transform.position.y, 1);

		FallToGameOver(player);
		var main = Find<GameMain>();
		var dialog = Find<GameOverDialog>();
		Assert.Equal(Vector2.zero, Rect(dialog).anchoredPosition);
		Assert.Contains("In", dialog.GetComponent<Animator>().Triggers);
		var music = main.GetComponent<AudioSource>();
		Assert.Same(main.audioClipBgm, music.clip);
		Assert.True(music.isPlaying);
		Assert.False(music.loop);
		Assert.Equal(PLAYER_STATE.GAME_OVER, player.getState());
		var time = Find<TimeValue>();
		float elapsed = time.march_time;
		Engine.StepSeconds(0.5f);
		Assert.Equal(elapsed, time.march_time);

		// the dialog's retry reloads the stage
		main.GetComponent<SceneHopping>().OnClickRetryButton();
		Assert.True(Engine.StepUntil(() => main == null, 300));
		Engine.Step();
		Assert.Equal("ScenePlayingGame", Engine.ActiveScene);
		Assert.Equal(lives, Find<MyLife>().nokori_life);
	}

	[Fact]
	public void TimeOutIsGameOverAndAContinueGivesTimeBack()
	{
		var player = StartPlaying(1);
		var dialog = Find<GameOverDialog>();
		var time = CrossTheStartLine();
		time.march_time = 200f;
		Assert.True(Engine.StepUntil(() => player.getState() == PLAYER_STATE.GAME_OVER, 10));
		Assert.Equal(Vector2.zero, Rect(dialog).anchoredPosition);
		Assert.True(time.leftTime <= 0f);

		SaveManager.addCoinCount(1000);
		Find<SceneHopping>().OnClickContinueButton500Coin();
		Engine.Step();
		// the continue tops the time left up to 50 s and runs the timer again
		Assert.Equal(50f, time.leftTime, 0);
		Engine.StepSeconds(1f);
		Assert.Equal(49f, time.leftTime, 0);
		Assert.Equal(PLAYER_STATE.PLAYINGGAME, player.getState());
	}

	[Fact]
	public void ContinueCostsThousandCoinsAndCapsTheRankAtD()
	{
		var player = StartPlaying(1);
		var main = Find<GameMain>();
		// rules under which this run would otherwise rank A (S is closed to a continued run anyway)
		var need = new Dictionary<StagePlayRecord.Rank, long>();
		var allow = new Dictionary<StagePlayRecord.Rank, bool>();
		for (var r = StagePlayRecord.Rank.D; r <= StagePlayRecord.Rank.S; r++) { need[r] = 0; allow[r] = true; }
		main.SetRankNeedScores(need);
		main.SetRankAllowDeath(allow);
		FallToGameOver(player);
		var hopping = Find<SceneHopping>();
		var dialog = Find<GameOverDialog>();
		var time = Find<TimeValue>();

		// too few coins: only the notice, which its button hides again
		SaveManager.addCoinCount(999);
		hopping.OnClickContinueButton500Coin();
		Assert.True(hopping.NoEnoughCoinInfo.activeSelf);
		Engine.StepSeconds(0.2f);
		Assert.Equal(PLAYER_STATE.GAME_OVER, player.getState());
		Assert.Equal(999, SaveManager.loadCoinCount());
		hopping.OnClickContinueNotEnoughCoinButton();
		Assert.False(hopping.NoEnoughCoinInfo.activeSelf);

		SaveManager.addCoinCount(600);
		hopping.OnClickContinueButton500Coin();
		Assert.Equal(599, SaveManager.loadCoinCount());
		Assert.Equal(-1136f, Rect(dialog).anchoredPosition.x);
		Engine.Step();
		Assert.True(player.gameObject.activeSelf);
		Assert.Equal(PLAYER_STATE.PLAYINGGAME, player.getState());
		Assert.Equal(1, Find<MyLife>().nokori_life);
		float elapsed = time.march_time;
		Engine.StepSeconds(0.5f);
		Assert.True(time.march_time > elapsed);

		Assert.Equal("goal", Program.Play(60f));
		Assert.Equal(StagePlayRecord.Rank.D, GameMain.currentRank);
		Assert.Equal(StagePlayRecord.Rank.D, SaveManager.loadStageRecord(1).rank);
	}

	[Fact]
	public void PauseStopsTimeAndItsDialogResumesOrGoesBackToTheWorld()
	{
		StartPlaying(1);
		var hopping = Find<SceneHopping>();
		var pause = Find<PauseDialog>();
		var hidden = Rect(pause).anchoredPosition;
		var time = CrossTheStartLine();

		hopping.OnClickGamePauseButton();
		Assert.Equal(Vector2.zero, Rect(pause).anchoredPosition);
		Assert.Equal(0f, Time.timeScale);
		float elapsed = time.march_time;
		Engine.StepSeconds(0.5f);
		Assert.Equal(elapsed, time.march_time);

		pause.OnClickContinueButton();
		Assert.Equal(hidden, Rect(pause).anchoredPosition);
		Assert.Equal(1f, Time.timeScale);
		Engine.StepSeconds(0.5f);
		Assert.True(time.march_time > elapsed);

		// back to the world from a paused game
		hopping.OnClickGamePauseButton();
		pause.OnClickReturnWorldButton();
		Assert.True(Engine.StepUntil(() => Engine.ActiveScene == "SceneWorld", 300));
	}

	[Fact]
	public void AfterTheGoalShareTheScreenshotThenGoOnToTheNextStage()
	{
		StartStage(1);
		Assert.Equal("goal", Program.Play(60f));
		var hopping = Find<SceneHopping>();
		var main = Find<GameMain>();

		SocialConnector.LastText = null;
		hopping.OnClickShareButton();
		Assert.True(Engine.StepUntil(() => SocialConnector.LastText != null, 60));
		string image = Path.Combine(Application.persistentDataPath, "image.png");
		Assert.Equal(image, Path.GetFullPath(SocialConnector.LastImagePath));
		Assert.True(new FileInfo(image).Length > 0);
		Assert.StartsWith("ステージ 1 クリア！", SocialConnector.LastText);

		hopping.OnClickNextStageButton();
		Assert.Equal("mapData2", SaveManager.loadSelectedStage());
		Assert.Equal(2, SaveManager.loadSelectedStageNumber());
		Assert.True(Engine.StepUntil(() => main == null, 300));
		Assert.Equal("ScenePlayingGame", Engine.ActiveScene);

		// there is no next stage after stage 10 here: stage 10 again
		StartStage(10);
		Find<SceneHopping>().OnClickNextStageButton();
		Assert.Equal("mapData10", SaveManager.loadSelectedStage());
		Assert.Equal(10, SaveManager.loadSelectedStageNumber());
	}

	[Fact]
	public void RewardedVideoPaysFiveHundredCoinsOnlyForTheAdItStarted()
	{
		StartStage(1);
		var vungle = Find<VungleCommon>();
		vungle.OnClick500CoinMovieButton();
		Assert.Equal(0, SaveManager.loadCoinCount());
		Engine.Step();
		Assert.Equal(500, SaveManager.loadCoinCount());

		// an ad finishing that the button did not start pays nothing
		Vungle.playAd(false, string.Empty, 6);
		Engine.StepSeconds(0.1f);
		Assert.Equal(500, SaveManager.loadCoinCount());

		// nor one that the viewer skips
		Vungle.viewerSkips = true;
		vungle.OnClick500CoinMovieButton();
		Engine.StepSeconds(0.1f);
		Assert.Equal(500, SaveManager.loadCoinCount());
	}
}
