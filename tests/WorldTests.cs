// Tests of the world map (SceneWorld as the host builds it): stage symbols, stage dialog, rank thresholds, carried items, start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the world map scene: stage symbols unlocking, the stage dialog's figures, rank thresholds
/// from the map files, and carrying an item into a stage. Tests write records and stock through
/// SaveManager, load the scene, and then read back what is shown. Shown turns a number's digit
/// images back into an int, and MapRank reads a map's thresholds straight from its JSON file so the
/// dialog can be compared with it.
/// </summary>
public class WorldTests : GameTest
{
	static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
	static StageSelectDialog Dialog { get { return Find<StageSelectDialog>("Canvas/StageSelectDialog"); } }
	static Transform Symbol(int n) { return GameObject.Find("Canvas/ScrollView/Stage" + n).transform; }

	static Dictionary<string, long> MapRank(int n)
	{
		// MiniJSON hands back numbers as long, hence the cast of each threshold.
		var map = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "mapData" + n + ".json")));
		return ((Dictionary<string, object>)map["rank"]).ToDictionary(p => p.Key, p => (long)p.Value);
	}

	/// <summary>The number a PictureNumber shows, read back from its shown digit images.</summary>
	static int Shown(Transform number)
	{
		// Children run from ones upward; each enabled digit adds its sprite's trailing number
		// times the place, and hidden digits still advance it, so number_3 then number_2 give 3 +
		// 20 = 23.
		int value = 0, place = 1;
		foreach (Transform digit in number)
		{
			var image = digit.GetComponent<Image>();
			if (image.enabled) value += int.Parse(image.sprite.name.Substring("number_".Length)) * place;
			place *= 10;
		}
		return value;
	}

	static void Record(int stage, StagePlayRecord.Rank rank, int score = 0, float time = 0)
	{
		// Only rank, score and time are set; other fields keep their defaults.
		SaveManager.saveStageRecord(stage, new StagePlayRecord { rank = rank, totalScore = score, time = time });
	}

	[Fact]
	public void StageSymbolsOpenByThePreviousRank()
	{
		// A B on stage 1 opens stage 2 but not stage 3; stage 2 has no record, so its rank icon is
		// hidden.
		Record(1, StagePlayRecord.Rank.B);
		Load("SceneWorld");

		Assert.False(Symbol(1).Find("Locker").gameObject.activeSelf);
		Assert.Same(Symbol(1).GetComponent<StageSymbol>().rankIconB, Symbol(1).Find("ClearRank").GetComponent<Image>().sprite);
		Assert.False(Symbol(2).Find("Locker").gameObject.activeSelf);
		Assert.True(Symbol(2).Find("Button").GetComponent<Button>().interactable);
		Assert.False(Symbol(2).Find("ClearRank").gameObject.activeSelf);
		Assert.True(Symbol(3).Find("Locker").gameObject.activeSelf);
		Assert.False(Symbol(3).Find("Button").GetComponent<Button>().interactable);

		var animator = Dialog.GetComponent<Animator>();
		// A locked symbol fires nothing on the dialog; an open one fires In exactly once.
		Symbol(3).GetComponent<StageSymbol>().OnClick();
		Assert.Empty(animator.Triggers);
		Symbol(2).GetComponent<StageSymbol>().OnClick();
		Assert.Equal(new[] { "In" }, animator.Triggers);
	}

	[Fact]
	public void StageDialogShowsRecordStockAndThresholds()
	{
		Record(2, StagePlayRecord.Rank.A, 123456, 75.25f);
		SaveManager.saveGetUpTDrink();
		SaveManager.saveGetUpTDrink();
		SaveManager.saveGetCoinWorld();
		Load("SceneWorld");

		Dialog.Show(2);
		var d = Dialog.transform;
		Assert.Equal(2, Shown(d.Find("StageNumber")));
		Assert.Equal(123456, Shown(d.Find("BestScore")));
		// The 75.25 s record reads as 1 minute, 15 seconds and 25 hundredths.
		Assert.Equal(1, Shown(d.Find("BestTimeMin")));
		Assert.Equal(15, Shown(d.Find("BestTimeSecond")));
		Assert.Equal(25, Shown(d.Find("BestTimeThird")));
		// Stock counts follow the saves above: two drinks, no timer, one coin world.
		Assert.Equal(2, Shown(d.Find("ItemTDrink")));
		Assert.Equal(0, Shown(d.Find("ItemUpTimer")));
		Assert.Equal(1, Shown(d.Find("ItemCoinWorld")));

		Dialog.OnClickRankProvisionShowButton();
		var rank = MapRank(2);
		foreach (var k in "SABCD")
			Assert.Equal(rank[k.ToString()], Shown(d.Find("RankProvision/Score" + k)));
		// The close button is hidden while the thresholds are shown.
		Assert.False(d.Find("CloseButton").gameObject.activeSelf);
	}

	[Fact]
	public void ThresholdsOfAMapWithoutRank()
	{
		var file = Path.Combine(AppContext.BaseDirectory, "Resources", "mapData0.json");
		// Map 0 gets no rank entry; the finally deletes the file so no other test sees it.
		File.WriteAllText(file, "{\"panels\": []}");
		try
		{
			Load("SceneWorld");
			Dialog.transform.Find("RankProvision").GetComponent<StageSelectDialogRankProvision>().Show(0);
			var p = Dialog.transform.Find("RankProvision");
			// Without a rank entry, S to C read 99999 and D reads 0.
			Assert.Equal(new[] { 99999, 99999, 99999, 99999, 0 }, "SABCD".Select(k => Shown(p.Find("Score" + k))).ToArray());
		}
		finally { File.Delete(file); }
	}

	[Fact]
	public void CarriedItemAndStart()
	{
		// A C on stage 11 is enough to open stage 12.
		Record(11, StagePlayRecord.Rank.C);
		SaveManager.saveGetUpTDrink();
		SaveManager.saveGetStand();
		SaveManager.saveGetStand();
		Load("SceneWorld");

		var items = Find<WorldItemSelect>("Canvas/StageSelectDialog/WorldItemSelect");
		Assert.False(items.worldItemBlackBeltObj[0].activeSelf);
		Assert.True(items.worldItemBlackBeltObj[1].activeSelf);
		// Choosing the stand replaces the drink, and the timer press with no stock changes
		// nothing, so only check 2 is on.
		items.OnClickItemTDrinkButton();
		items.OnClickItemStandButton();
		items.OnClickItemUpTimerButton(); // no stock: ignored
		Assert.Equal((int)WorldItemSelect.SELECT_ITEM_KIND.STAND, WorldItemSelect.itemKind);
		Assert.Equal(new[] { false, false, true, false }, items.checkObj.Select(c => c.activeSelf).ToArray());

		// This scroll position is saved when the stage starts.
		Find<ScrollRect>("Canvas/ScrollView").verticalNormalizedPosition = 0.25f;
		Symbol(12).GetComponent<StageSymbol>().OnClick();
		Dialog.OnClickStartButton();

		// Start saves stage 12's name and number, kind 1 and the stand choice, and takes one stand
		// from stock, 2 to 1, while the drink stays at 1.
		Assert.Equal("mapData12", SaveManager.loadSelectedStage());
		Assert.Equal(12, SaveManager.loadSelectedStageNumber());
		Assert.Equal(1, SaveManager.loadStageKind());
		Assert.True(SaveManager.loadGetSelectStand());
		Assert.False(SaveManager.loadGetSelectUpTDrink());
		Assert.Equal(1, SaveManager.loadStand());
		Assert.Equal(1, SaveManager.loadUpTDrink());
		Assert.Equal(0.25f, SaveManager.loadScrollPosition());
		Assert.True(Engine.StepUntil(() => Engine.ActiveScene == "ScenePlayingGame", 600));

		Load("SceneWorld");
		// On reload both views restore the saved scroll, and the background view follows later
		// moves of the main one.
		Assert.Equal(0.25f, Find<ScrollRect>("Canvas/ScrollView").verticalNormalizedPosition);
		Assert.Equal(0.25f, Find<ScrollRect>("Canvas/BgScrollView").verticalNormalizedPosition);
		Find<ScrollRect>("Canvas/ScrollView").verticalNormalizedPosition = 0.5f;
		Assert.Equal(0.5f, Find<ScrollRect>("Canvas/BgScrollView").verticalNormalizedPosition);
	}
}
