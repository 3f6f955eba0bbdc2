// Tests of the treasure lottery after the goal, SceneTreasureBox (TreasureButton) and the dress box SceneKohaneBox (KohaneBox).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the treasure flow from goal to prize screen, the LottelyTreasure lottery, how the
/// treasure box writes prizes into the save, and the dress box's cards, badges, region costumes and
/// debug buttons. Tests first set save data through SaveManager, then load a scene or call a
/// handler and read the results back from SaveManager and from object activity and sprites. Box is
/// looked up on every access so it follows each reload; Lock finds a stage's lock object by name
/// under the box's parent, and RankCard reads a stage's rank sprite.
/// </summary>
public class TreasureTests : GameTest
{
	static KohaneBox Box { get { return Object.FindObjectOfType<KohaneBox>(); } }
	static GameObject Lock(int stage) { return Box.transform.parent.Find("ItemLock" + stage).gameObject; }
	static Sprite RankCard(int stage) { return Box.itemRank[stage].GetComponent<Image>().sprite; }

	[Fact]
	public void GoalDrawsAPrizeThatTheTreasureBoxShowsAndReturnsToTheWorld()
	{
		SaveManager.saveSelectedStage("mapData1");
		SaveManager.saveSelectedStageNumber(1);
		Load("ScenePlayingGame");
		// Playing stage 1 for up to 60 s must end in a goal.
		Assert.Equal("goal", Program.Play(60f));

		Object.FindObjectOfType<SceneHopping>().OnClickOKButton();
		Assert.True(Engine.StepUntil(() => Engine.ActiveScene == "SceneTreasureBox", 200));
		Engine.Step();
		var box = Object.FindObjectOfType<TreasureButton>();
		// The box sprite is indexed by the saved box colour, the yokoku sprite by the saved yokoku
		// kind; the coin count shows only for kind 3.
		Assert.Same(box.boxSprites[SaveManager.loadBoxColor()], box.boxImage.sprite);
		Assert.Same(box.yokokuSprites[SaveManager.loadYokokuKind()], box.yokokuImage.sprite);
		Assert.Equal(SaveManager.loadItemKind() == 3, box.coinNumber.gameObject.activeSelf);

		box.OnClickOKButton();
		Engine.Step();
		Assert.Equal("SceneWorld", Engine.ActiveScene);
	}

	[Fact]
	public void LotteryFollowsTheGoalRankNeverRepeatsAnOwnedRankAndPaysCoins()
	{
		SaveManager.saveSelectedStageNumber(1);
		// Rank 0 of stage 1 is owned from the start, so the first 100 draws may yield only kinds
		// above 0.
		SaveManager.saveGetItemKind(1, 0);
		GameMain.currentRank = StagePlayRecord.Rank.S;
		var lottery = new GameObject("Lottery", typeof(LottelyTreasure)).GetComponent<LottelyTreasure>();
		// A fixed seed makes the 200 draws repeat the same way on every run.
		Random.InitState(6);
		var kinds = new HashSet<int>();
		for (int n = 0; n < 200; n++)
		{
			// the second half with every rank of the stage owned
			if (n == 100) { SaveManager.saveGetItemKind(1, 1); SaveManager.saveGetItemKind(1, 2); }
			int wallet = SaveManager.loadCoinCount();
			lottery.LottlyManager();
			int kind = SaveManager.loadItemKind();
			kinds.Add(kind);

			// rank S has no bronze box
			Assert.NotEqual(0, SaveManager.loadBoxColor());
			// Before n 100 the kind must exceed 0; once ranks 1 and 2 are owned as well it must
			// exceed 2.
			Assert.True(kind > (n < 100 ? 0 : 2), "drew owned rank " + kind);
			// Coins are paid only for kind 3, and then a positive amount; any other kind leaves
			// the wallet unchanged.
			int paid = kind == 3 ? SaveManager.loadGetCoinNum() : 0;
			Assert.Equal(wallet + paid, SaveManager.loadCoinCount());
			if (kind == 3) Assert.True(paid > 0);
		}
		// The lottery takes its rank from GameMain.currentRank, set to S above.
		Assert.Equal((int)StagePlayRecord.Rank.S, lottery.lotCurrentRank);
		Assert.Contains(3, kinds);
	}

	[Fact]
	public void TreasureBoxHandsOverTheItemRanksAndTheStageCostume()
	{
		const int stage = 12;
		// stageGetCostumeTable gives the costume tied to a stage.
		int costume = TreasureButton.stageGetCostumeTable[stage];
		SaveManager.saveSelectedStageNumber(stage);
		var handed = new List<int>();
		// Each kind is handed in turn through a fresh treasure box; 3 is coins and is not recorded
		// as a rank.
		foreach (int kind in new[] { 3, 0, 2, 1, 5 })
		{
			SaveManager.saveItemKind(kind);
			Load("SceneTreasureBox");
			Object.FindObjectOfType<TreasureButton>().OnClickOKButton();
			Engine.Step();
			if (kind != 3) handed.Add(kind);

			// After each pass exactly the ranks handed so far are owned, so after 3, 0 and 2 ranks
			// 0 and 2 are owned but not 1; the stage costume appears only once 5 is handed.
			for (int rank = 0; rank < 3; rank++)
				Assert.Equal(handed.Contains(rank), SaveManager.loadGetItemKind(stage, rank));
			Assert.Equal(handed.Contains(5), SaveManager.loadGetCostume(costume));
		}
		// no other stage gained anything
		Assert.False(SaveManager.loadGetItemKind(stage - 1, 0));
	}

	[Fact]
	public void DressBoxShowsEachStagesBestCardWithItsNewBadgeOnceAndGoesBackToTheRoom()
	{
		SaveManager.saveGetItemKind(1, 0);
		SaveManager.saveGetItemKind(1, 2);
		SaveManager.saveGetItemKind(2, 1);
		Load("SceneKohaneBox");
		// Only the first page shows on load; ChangeFrom11to20 switches to the second.
		GameObject[] pages = { Box.boxBg01_10, Box.boxBg11_20, Box.boxBg21_30, Box.boxOption };
		Assert.Equal(new[] { true, false, false, false }, pages.Select(p => p.activeSelf).ToArray());
		Box.ChangeFrom11to20();
		Assert.Equal(new[] { false, true, false, false }, pages.Select(p => p.activeSelf).ToArray());
		// Each card shows the stage's best owned rank: stage 1 owns 0 and 2 and shows sprite 2
		// with its name from itemNameSprite03, stage 2 owns 1 and shows sprite 1.
		Assert.Same(Box.itemRankSprite[2], RankCard(1));
		Assert.Same(Box.itemNameSprite03[1], Box.itemName[1].GetComponent<Image>().sprite);
		Assert.Same(Box.itemRankSprite[1], RankCard(2));
		Assert.Same(Box.itemNameSprite02[2], Box.itemName[2].GetComponent<Image>().sprite);
		// Stage 1 has an item and is unlocked; stage 3 has none and stays locked.
		Assert.False(Lock(1).activeSelf);
		Assert.True(Lock(3).activeSelf);
		Assert.True(Box.showNew[1].activeSelf);
		Assert.True(Box.showNew[2].activeSelf);

		// seen once: no badge the next time, until a better rank arrives
		SaveManager.saveGetItemKind(2, 2);
		// After the first visit stage 1's badge is gone, while stage 2 shows it again because rank
		// 2 has just arrived.
		Load("SceneKohaneBox");
		Assert.False(Box.showNew[1].activeSelf);
		Assert.True(Box.showNew[2].activeSelf);
		Assert.Same(Box.itemRankSprite[2], RankCard(2));

		Box.OnClickKohaneRoomButton();
		Assert.True(Engine.StepUntil(() => Engine.ActiveScene == "SceneKohaneRoom", 200));
	}

	[Fact]
	public void CompleteRegionOpensItsCostumeAndAnIncompleteOneLocksItAgain()
	{
		// Rank 2 on stages 1 to 19 is enough for the first region's button.
		for (int s = 1; s <= 19; s++) SaveManager.saveGetItemKind(s, 2);
		Load("SceneKohaneBox");
		Assert.True(Box.openDressButton01.activeSelf);
		// stages 11-19 alone do not complete the desert
		Assert.False(Box.openDressButton02.activeSelf);

		// Opening grants costume 20 and hides the closed cover and the button.
		Box.OnClickStage1CostumeOpenButton();
		Assert.True(SaveManager.loadGetCostume(20));
		Assert.False(Box.closeDress01.activeSelf);
		Assert.False(Box.openDressButton01.activeSelf);
		var voice = Box.costumeOpenVoiceObj.GetComponent<AudioSource>();
		// After 1.1 s the voice source holds costumeOpenVoice02 and has played twice, so two clips
		// play one after the other.
		Engine.StepSeconds(1.1f);
		Assert.Same(Box.costumeOpenVoice02, voice.clip);
		Assert.Equal(2, voice.PlayCount);

		// Removing stage 5's rank 2 breaks the region; on reload the costume is taken back and the
		// cover shows again.
		SaveManager.deletGetItemKind(5, 2);
		Load("SceneKohaneBox");
		Assert.True(Box.closeDress01.activeSelf);
		Assert.False(SaveManager.loadGetCostume(20));
	}

	[Fact]
	public void DebugGrantsFillEveryCardAndResetClearsThemAndTheRegionCostumes()
	{
		Load("SceneKohaneBox");
		// Rank 1 on every stage fills every card with sprite 0 but opens no region.
		Box.OnClickRank1AllButton();
		Assert.All(Enumerable.Range(1, 30), s => Assert.Same(Box.itemRankSprite[0], RankCard(s)));
		Assert.False(Box.openDressButton01.activeSelf);

		// Rank 3 fills every card with sprite 2 and opens the first and third regions.
		Box.OnClickRank3AllButton();
		Assert.All(Enumerable.Range(1, 30), s => Assert.Same(Box.itemRankSprite[2], RankCard(s)));
		Assert.True(Box.openDressButton01.activeSelf);
		Assert.True(Box.openDressButton03.activeSelf);
		// the volcano costume as if opened earlier
		SaveManager.saveGetCostume(22);

		// Reset relocks all 30 stages, clears stage 30's three ranks, hides the region button,
		// takes costume 22 back and shows its cover again.
		Box.OnClickResetItemDataButton();
		Assert.All(Enumerable.Range(1, 30), s => Assert.True(Lock(s).activeSelf));
		Assert.All(Enumerable.Range(0, 3), r => Assert.False(SaveManager.loadGetItemKind(30, r)));
		Assert.False(Box.openDressButton01.activeSelf);
		Assert.False(SaveManager.loadGetCostume(22));
		Assert.True(Box.closeDress03.activeSelf);
	}
}
