// Tests of playing a stage (ScenePlayingGame as the host builds it): the loader, the goal and its record, ranks, panels.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	static PlayerControl Player { get { return Object.FindObjectOfType<PlayerControl>(); } }

	/// <summary>Puts the heroine over a panel of the course and lets her fall onto it.</summary>
	static void LandOn(string panelName)
	{
		var panel = GameObject.Find(panelName);
		Player.transform.position = panel.transform.position + Vector3.up * 2f;
		Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// a ridden special panel turns into a floor
		Assert.True(Engine.StepUntil(() => panel == null, 120));
	}

	[Fact]
	public void StageOneToTheGoalSavesRecordAndBanksCoins()
	{
		StartStage(1);
		var map = (Dictionary<string, object>)MiniJSON.Json.Deserialize(((TextAsset)Resources.Load("mapData1")).text);
		Assert.Equal(((List<object>)map["panels"]).Count, Object.FindObjectOfType<StagePanelRoot>().transform.childCount);

		Assert.Equal("goal", Program.Play(60f));
		var record = SaveManager.loadStageRecord(1);
		var time = Object.FindObjectOfType<TimeValue>();
		Assert.Equal(GameMain.currentRank, record.rank);
		Assert.NotEqual(StagePlayRecord.Rank.None, record.rank);
		Assert.Equal(time.march_time, record.time, 3);
		Assert.True(record.time > 0f);
		Assert.Equal(Object.FindObjectOfType<CoinDisplay>().coin, SaveManager.loadCoinCount());
		Assert.True(SaveManager.loadCoinCount() > 0);
		int lifeScore = new[] { 0, 1000, 5000, 8000, 15000, 30000 }[record.life];
		var score = Object.FindObjectOfType<Score>();
		Assert.Equal((int)Mathf.Round(time.leftTime) * 1000 + lifeScore + score.now_score_combo + score.now_score_coin, record.totalScore);

		// invincible at the goal: the stage music is put back once, not restarted on every step
		var bgm = Player.SceneHopping.GetComponent<AudioSource>();
		Player.isNodamage = true;
		int plays = bgm.PlayCount;
		Engine.StepSeconds(0.5f);
		Assert.Equal(plays + 1, bgm.PlayCount);

		// on a fresh record, a fall after two combo panels breaks the chain: the longest combo is kept, not the last
		SaveManager.saveStageRecord(1, new StagePlayRecord());
		StartPlaying(1);
		Program.PushStickForward();
		Assert.True(Engine.StepUntil(() => Player.currentCombo == 2, 300));
		Fall(Player);
		Assert.Equal("goal", Program.Play(60f));
		Assert.Equal(2, SaveManager.loadStageRecord(1).combo);
	}

	[Fact]
	public void SecondRunKeepsTheBetterOfEachField()
	{
		var old = new StagePlayRecord { combo = 50, life = 0, rank = StagePlayRecord.Rank.D, time = 1.5f, totalScore = 1 };
		SaveManager.saveStageRecord(1, old);
		StartStage(1);
		Assert.Equal("goal", Program.Play(60f));
		var record = SaveManager.loadStageRecord(1);
		Assert.Equal(50, record.combo);
		Assert.Equal(1.5f, record.time);
		Assert.Equal(Object.FindObjectOfType<MyLife>().nokori_life, record.life);
		Assert.Equal(GameMain.currentRank, record.rank);
		Assert.True(record.totalScore > 1);
	}

	[Fact]
	public void RankFollowsThresholdsAndTheDeathRule()
	{
		StartPlaying(1);
		var main = Object.FindObjectOfType<GameMain>();
		var need = new Dictionary<StagePlayRecord.Rank, long> {
			{ StagePlayRecord.Rank.S, int.MaxValue }, { StagePlayRecord.Rank.A, 1 }, { StagePlayRecord.Rank.B, 1 },
			{ StagePlayRecord.Rank.C, 1 }, { StagePlayRecord.Rank.D, 0 } };
		var allow = new Dictionary<StagePlayRecord.Rank, bool> {
			{ StagePlayRecord.Rank.S, false }, { StagePlayRecord.Rank.A, false }, { StagePlayRecord.Rank.B, true },
			{ StagePlayRecord.Rank.C, true }, { StagePlayRecord.Rank.D, true } };
		main.SetRankNeedScores(need);
		main.SetRankAllowDeath(allow);

		// a fall below the course costs a life, and a death rules A out
		Fall(Player);
		Assert.Equal("goal", Program.Play(60f));
		Assert.Equal(StagePlayRecord.Rank.B, GameMain.currentRank);
	}

	[Fact]
	public void SideArrowsThrowHerIntoTheLaneBesideAndItsArrowsBack()
	{
		StartPlaying(5);
		var life = Object.FindObjectOfType<MyLife>();
		int lives = life.nokori_life;
		Program.PushStickForward();
		LandOn("PanelArrowLeft");
		// she lands 20 units to the left, on the lane beside, and its right arrows throw her back
		Assert.True(Engine.StepUntil(() => Player.recoveryPanelPosition.x == -20f, 150));
		Assert.True(Engine.StepUntil(() => Player.recoveryPanelPosition.x == 0f, 300));
		Assert.Equal(lives, life.nokori_life);
		Assert.Equal("goal", Program.Play(60f));
	}

	[Fact]
	public void StageThirtyBeamsTurnTheBeamPanelsAndASkullFaceCostsALife()
	{
		StartPlaying(30);
		var life = Object.FindObjectOfType<MyLife>();
		int lives = life.nokori_life;
		// over the start line the game starts, and the first beams run while she is at the course's start
		Player.transform.position = GameObject.Find("StartLine").transform.position + Vector3.up;
		System.Func<PanelBeam, bool> skull = p => p.transform.Find("PanelBeamSkull").gameObject.activeSelf;
		PanelBeam turned = null;
		System.Func<bool> anySkull = () => (turned = Object.FindObjectsOfType<PanelBeam>().FirstOrDefault(skull)) != null;
		Assert.True(Engine.StepUntil(anySkull, 150));
		Assert.True(Engine.StepUntil(() => !skull(turned), 150));

		Assert.True(Engine.StepUntil(anySkull, 150));
		Player.transform.position = turned.transform.position + Vector3.up * 0.6f;
		Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Assert.True(Engine.StepUntil(() => life.nokori_life == lives - 1, 30));
		Assert.Equal(PLAYER_STATE.DOKURO_DAMAGE, Player.getState());

		// in the second band the late beams join in, each running at the speed of its early partner
		Player.transform.position = new Vector3(0f, 3.5f, -280.5f);
		var beams = Object.FindObjectOfType<GameMain>().Beam2;
		Assert.True(Engine.StepUntil(() => beams[0].transform.localPosition.z < -241.5f, 600));
		float early = beams[1].transform.localPosition.z, late = beams[9].transform.localPosition.z;
		Engine.Step();
		Assert.Equal(beams[1].transform.localPosition.z - early, beams[9].transform.localPosition.z - late, 3);
	}

	[Fact]
	public void CoinAndTimePanelsReachScoreAndTimer()
	{
		StartPlaying(1);
		var coins = Object.FindObjectOfType<CoinDisplay>();
		var score = Object.FindObjectOfType<Score>();
		var at = GameObject.Find("PanelCoin").transform.position;
		LandOn("PanelCoin");
		// the ridden panel blooms, and the flower turns into a plain floor
		Assert.NotNull(Object.FindObjectOfType<PanelFlower>());
		Engine.StepSeconds(0.4f);
		Assert.Null(Object.FindObjectOfType<PanelFlower>());
		Assert.Contains(Object.FindObjectsOfType<PanelFloor>(), f => f.transform.position == at);
		Assert.Contains(coins.coin, new[] { 10, 50, 100 });
		Assert.Equal(coins.coin * 10, score.now_score_coin);
		Assert.Equal(1, Player.currentCombo);

		// stage 2 has a time panel of +5 or +10 s
		StartPlaying(2);
		var time = Object.FindObjectOfType<TimeValue>();
		float before = time.leftTime;
		LandOn("PanelTimeUp");
		Engine.Step();
		Assert.Contains(Mathf.Round(time.leftTime - before), new[] { 5f, 10f });
	}
}
